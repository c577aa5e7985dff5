/*
 * Each frame, currentAngle advances by speed times frame time. If controlledObject is set, it is
 * placed radius units from this object on a circle and turned about Z to the point's angle plus
 * correctionAngle degrees.
 */
using UnityEngine;

public class ObjectMoveCircle : MonoBehaviour
{
	public float currentAngle = 0f;
	public float radius        = 100f;
	public float   speed        = 1f;   // angle increment per second (radians)

	public GameObject controlledObject;
	public float correctionAngle=170f;

	
	void Start(){}
	
	// Update is called once per frame
	void Update()
	{
	currentAngle+=speed*Time.deltaTime;
		
	Vector3 origin=transform.position;
	Vector3 delta=Vector3.zero;
	
	// Sin goes on x and Cos on y, so at angle 0 with radius 100 the delta is (0, 100), straight
	// above the origin.
	delta.x=Mathf.Sin(currentAngle)*radius;
	delta.y=Mathf.Cos(currentAngle)*radius;
	
	if(controlledObject!=null){
	controlledObject.transform.position=origin+delta;
	
	float angle = Mathf.Atan2(delta.y, delta.x);
	controlledObject.transform.rotation =Quaternion.AngleAxis(angle * Mathf.Rad2Deg+correctionAngle, Vector3.forward);
	}
	}
}
