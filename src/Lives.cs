using UnityEngine;

/// <summary>
/// Shows the remaining lives as a sprite whose name is "Lives" followed by the count.
/// </summary>
public class Lives : MonoBehaviour {

	// Use this for initialization
	void Start () {
	}
	
	// Update is called once per frame
	void Update () {
	
	}
	
	public int iLives = 3;
	
	public bool DecLives()
	{
		// The count never goes below zero, so extra calls at zero keep showing "Lives0".
		if(iLives > 0)
			iLives--;
		tk2dSprite sprite = GetComponent<tk2dSprite>();
		// The count picks the sprite: 2 lives selects the sprite named "Lives2".
		sprite.spriteId = sprite.GetSpriteIdByName("Lives" + iLives.ToString("0"));
		return IsLive();
	}
	
	public bool IsLive()
	{
		if(iLives>=1)
			return true;
		else
			return false;
	}
	
}
