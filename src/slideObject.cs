using UnityEngine;
 
public class slideObject : MonoBehaviour
{
	private Vector3 startPoint;	
	private Vector3 endPoint;
	

	public float lenght=500f;
	
	// Use this for initialization
	void Start ()
	{
		startPoint=transform.position;	
		// Starting at (1024, 1268), the direction is straight up, so the default 500 gives an end
		// point of (1024, 1768). Exactly at (1024, 768), it normalizes to zero and the end equals
		// the start.
		Vector3 direction=startPoint-new Vector3(1024f,768f,startPoint.z);
		direction=direction.normalized;
		endPoint=startPoint+(direction*lenght);
	}
	
	// Update is called once per frame
	void Update ()
	{
	
	}
	
	
	void BeginSlide(){
		// iTween speed is set to 3.5 times the slide length.
		iTween.MoveTo(gameObject,iTween.Hash("position",endPoint,"easeType","easeInCubic","speed",3.5f*lenght));
		
		tk2dSprite s=gameObject.GetComponent<tk2dSprite>();
		
		if(s!=null)
			s.SetAlpha(0f,-4.5f);
	}
}
