/*
 * Makes the scene's sprites fade in at start unless isVisibleOnStart is set. Every tk2dSprite
 * except those named BG and the one on this object has its alpha zeroed and then gets SetAlpha(1f,
 * 2f). Every text mesh gets a copyAlphaFromParent component, whichever way isVisibleOnStart is
 * set. FadeOut calls SetAlpha(1f, -2f) on that same set of sprites. FadeOff zeroes alpha at once
 * on sprites that have a Collection and on every text mesh.
 */
using UnityEngine;
 
public class AlphaManager : MonoBehaviour
{
	public bool isVisibleOnStart;
	
	// Use this for initialization
	void Start ()
	{
			//Set alpha = 1 for all other objects
			if(!isVisibleOnStart){
			 
			tk2dSprite[] sprites = (tk2dSprite[])FindObjectsOfType(typeof(tk2dSprite));
			
				foreach (tk2dSprite scr in sprites)
				{
					if(scr.name=="BG")
					continue;
				
					if( scr.gameObject != gameObject){
						// Alpha is zeroed first so the SetAlpha call that follows starts from
						// fully transparent.
						Color c=scr.color;
						c.a=0;
						scr.color=c;
						scr.SetAlpha(1f,2f);
					}
				}
			}
				
			//Add copyAlpha script to all text objects
				tk2dTextMesh[] texts = (tk2dTextMesh[])FindObjectsOfType(typeof(tk2dTextMesh));
				foreach (tk2dTextMesh tm in texts)
				{
					tm.gameObject.AddComponent<copyAlphaFromParent>();
				}
	}
	
	

	void FadeOut(){
			tk2dSprite[] sprites = (tk2dSprite[])FindObjectsOfType(typeof(tk2dSprite));
			foreach (tk2dSprite scr in sprites){
					if(scr.name=="BG")
					continue;
				
					if( scr.gameObject != gameObject){
						scr.SetAlpha(1f,-2f);
					}
				}
	}
	
	void FadeOff(){
			tk2dSprite[] sprites = (tk2dSprite[])FindObjectsOfType(typeof(tk2dSprite));
			foreach (tk2dSprite scr in sprites)
			{
					if(scr.name=="BG")
					continue;
					
					if(scr.Collection==null)
					continue;
				
					if( scr.gameObject != gameObject){
						Color c=scr.color;
						c.a=0;
						scr.color=c;
					}
			}
		
			tk2dTextMesh[] texts = (tk2dTextMesh[])FindObjectsOfType(typeof(tk2dTextMesh));
				foreach (tk2dTextMesh scr in texts)
				{
						Color c=scr.color;
						c.a=0;
						scr.color=c;
						// A text mesh needs Commit after its color changes for the new alpha to
						// show.
						scr.Commit();
				}
	
	}
}
