/*
 * Moves controlledObject along the straight segment from startPoint to endPoint. Progress is kept
 * as a fraction that grows by direction times speed each second. If masterObject has an
 * ObjectMoveLine, that component's direction is used instead of this one's. Loop wraps progress at
 * either end, while PingPong clamps it, reverses direction and waits delay seconds after reaching
 * the start.
 */
using UnityEngine;

public class ObjectMoveLine : MonoBehaviour
{
	public float speed         = 100.0f;  // move per second
	public GameObject startPoint;       // start of path
	public GameObject endPoint;         // end of path
	public GameObject controlledObject; // move this object
	public GameObject masterObject;
	
	public float delay=0.0f;
	
	private ObjectMoveLine oml;


	private float currentPosition = 0.0f;   // percentage of the line length 0..1
	public float direction = 1.0f;          // 1 = from start to end,  -1 = from end to start

	public enum MoveState{ None, Once, Loop, PingPong};
	public MoveState moveState = MoveState.Once;
	private bool delayFlag=false;
	private float intTimer=0.0f;
	
	
	void Start(){
		if(masterObject!=null){
			oml = masterObject.GetComponent<ObjectMoveLine>();
		}
	}
	
	// Update is called once per frame
	void Update()
	{
			
			if(delayFlag){
				intTimer+=Time.deltaTime;
				if(intTimer>delay){
					intTimer=0.0f;
					delayFlag=false;
				}
				else{
					return;
				}
			}
			
				if(oml!=null){
					// speed is a share of the whole line per second, not a distance, so speed 0.5
					// crosses the line in 2 seconds.
					currentPosition += oml.direction * speed * Time.deltaTime;
				}
				else{
					currentPosition += direction * speed * Time.deltaTime;
				}
		
		if(moveState==MoveState.Loop){
			if(currentPosition>1.0f){
				// Subtracting keeps the overshoot, so 1.05 becomes 0.05.
				currentPosition-=1.0f;
			}
			else if(currentPosition<0.0f){
				currentPosition+=1.0f;
			}			
		}
		
		if(moveState==MoveState.PingPong){
			if(currentPosition>1.0f){
				currentPosition=1.0f;
				direction=-1.0f;
			}
			else if(currentPosition<0.0f){
				currentPosition=0.0f;
				direction=1.0f;
				
				// The pause only happens on returning to the start, never at the end.
				if(delay>0.0f){
					delayFlag=true;
				}
			}			
		}
		
			Vector3 a = startPoint.transform.position;
			Vector3 b = endPoint.transform.position;
			
			
			// Lerp clamps the fraction to 0..1, so under Once or None the object stays at the end
			// point once it passes it.
			Vector3 pos = Vector3.Lerp(a, b, currentPosition);
			
			controlledObject.transform.position = pos;
			
			
	}
}
