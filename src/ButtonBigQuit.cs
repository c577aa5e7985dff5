/*
 * Component with an empty per-frame Update, so it adds no behaviour.
 */
using UnityEngine;

public class ButtonBigQuit : MonoBehaviour 
{
	void Update()
	{
	}
}
