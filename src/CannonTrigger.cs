/*
 * When an object whose name starts with Yadro leaves this trigger, collisions between it and the
 * parent's collider are turned back on.
 */
using UnityEngine;

public class CannonTrigger : MonoBehaviour 
{
  private void Start()
  {

  }

  private void Update()
  {

  }

  private void OnTriggerExit(Collider other)
  {
    if (other.gameObject.name.StartsWith("Yadro"))
    {
      Physics.IgnoreCollision(transform.parent.GetComponent<Collider>(), other, false);
    }
  }
}
