using UnityEngine;
 
public class copyAlphaFromParent : MonoBehaviour
{
	// Use this for initialization
	void Start ()
	{
	
	}
	
	// Update is called once per frame
	void Update ()
	{
			// Runs every frame; text with no parent, or whose parent has no tk2dSprite, keeps its
			// own alpha.
			if(transform.parent==null)
			return;
	
			tk2dSprite parentSprite=transform.parent.gameObject.GetComponent<tk2dSprite>();
			tk2dTextMesh mySprite=gameObject.GetComponent<tk2dTextMesh>();
			
			if(parentSprite!=null && mySprite!=null){
				Color c=mySprite.color;
				c.a=parentSprite.color.a;
				mySprite.color=c;
				// Commit is needed for the tk2dTextMesh to show the changed color.
				mySprite.Commit();
			}
	}
}
