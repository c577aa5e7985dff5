using UnityEngine;

/// <summary>
/// Has no members; attached to an object it adds no behaviour.
/// </summary>
public class ParseCheck : MonoBehaviour {
	
}
