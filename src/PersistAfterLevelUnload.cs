/*
 * Keeps the attached GameObject alive across scene loads, starting in Awake.
 */
using UnityEngine;

public class PersistAfterLevelUnload : MonoBehaviour {
	
	void Awake () 
	{
		DontDestroyOnLoad(gameObject);
	}
}
