/*
 * Switches a target object on or off from a named input button.
 */
using UnityEngine;

public class InputToActivate : MonoBehaviour
{
	public GameObject target;
	public string buttonName = "Jump";
	
	public bool valueWhileHeld = true;
	public bool unsetWhileNotHeld = true;
	
	void Update ()
	{
		if (Input.GetButton (buttonName))
		{
			target.SetActive (valueWhileHeld);
		}
		else
		{
			// When this is false, releasing the button leaves the target in its last state.
			if (unsetWhileNotHeld)
			{
				target.SetActive (!valueWhileHeld);
			}
		}
	}
}
