using UnityEngine;

public class BarierAniGear : MonoBehaviour 
{

// Use this for initialization
void Start () {
	
}

// Update is called once per frame
void Update () 
{
  // Turns at twice the parent's z angle.
  float a = transform.parent.rotation.eulerAngles.z;
  transform.rotation = Quaternion.Euler(0f, 0f, 2.0f * a);
}
}
