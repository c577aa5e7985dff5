/*
 * Advances m_position along m_spline by m_speed per second and puts this object there. When
 * isRotate is on, it turns at most 1.5 degrees per frame toward the spline's heading and moves at
 * half speed while more than 1 degree off. BallInLunka stops all further updates.
 */
using UnityEngine;
 
public class ObjectMoveSpline : MonoBehaviour
{
    public SplineComponent m_spline;
    public float m_position;
    public float m_speed = 100f;
	private float rotateFactor=1.0f;
    public bool isRotate=true;

	private bool myEnable=true;
 
    // Update is called once per frame
    void Update()
    {
		if(myEnable==false)return;
	
        m_position += m_speed * Time.deltaTime*rotateFactor;
		if(m_spline!=null){
			transform.position = m_spline.GetPosition(m_position);
        	
			// The point 0.01 further on gives the heading, and the -90 turns the object's up axis
			// along it.
			Vector3 ahead = m_spline.GetPosition(m_position + 0.01f);
			Vector3 delta = ahead - transform.position;
			
			
			
			if(isRotate){
        float angle = Mathf.Atan2(delta.y, delta.x);
				Quaternion newRot = Quaternion.AngleAxis(angle * Mathf.Rad2Deg - 90, Vector3.forward);
				transform.rotation=Quaternion.RotateTowards(transform.rotation,newRot,1.5f);
				
				if(Quaternion.Angle(transform.rotation,newRot)<1.0f){
					rotateFactor=1.0f;
				}
				else{
					rotateFactor=0.5f;
				}
				
			}
		}
    }
	
	void BallInLunka(){
		myEnable=false;	
	}
}
