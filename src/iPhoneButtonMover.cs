using UnityEngine;
 
public class iPhoneButtonMover : MonoBehaviour
{
	// Use this for initialization
	 void Start ()
	{
		//reposition for iPhone only
		if(DeviceUtil.IsPhone()){
			// Phones shift the button 283 units outward, or 107 when DeviceUtil.width is under
			// 1000.
			float moveOffset=283f;
			if(DeviceUtil.width<1000)
				moveOffset=107f;
			Vector3 pos=transform.position;
			

			// x of 1024 splits the layout: left-side buttons move left, others move right, away
			// from the centre.
			if(pos.x<1024)
				pos.x-=moveOffset;
			else
				pos.x+=moveOffset;
			transform.position=pos;
		}
	}
	
}
