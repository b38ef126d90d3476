/*
 * Keeps one registered object per uuid in a static dictionary shared by every instance. In Awake,
 * a new object whose uuid is taken either destroys the registered object and takes its entry, or
 * destroys itself.
 */
using UnityEngine;
using System.Collections.Generic;

 
public class ThereCanBeOnlyOne : MonoBehaviour {

	[Tooltip("Give this a unique identifier, so it knows who killed it")]
	public string uuid = string.Empty;
	public bool surviveLevelUnload = true;
	
	public bool destroyTheOldOne;
	
	public static Dictionary<string, ThereCanBeOnlyOne> theOnes = new Dictionary<string, ThereCanBeOnlyOne>();
	
	void Awake () 
	{
		if (surviveLevelUnload)
		{
			DontDestroyOnLoad(gameObject);	
		}
		
		if (theOnes.ContainsKey(uuid))
		{
			if (destroyTheOldOne)
			{
				// Destroy takes effect at the end of the frame.
				Destroy(theOnes[uuid].gameObject);
				theOnes[uuid] = this;
			}
			else
			{
				// Destroys this whole duplicate GameObject.
				Destroy(gameObject);
			}
		}
		else
		{
			theOnes.Add(uuid, this);
		}
	}
}
