/*
 * Tracks a hit-point value that Harm lowers through ApplyHarm, clamped at min. Harm is refused for
 * immune types or tags and for a harmer that already hit within the current physics step.
 */
using UnityEngine;
using System.Collections.Generic;

public class Health : MonoBehaviour
{
	public float min;
	public float max = 10f;
	public float current = 10f;
	
	public HarmType [] imperviousToTypes;
	public string [] imperviousToTags;
	
	/// <summary>
	/// These are filled from the inspector arrays in Start. Dictionary.Add throws on a duplicate
	/// entry, so each array should list a value only once.
	/// </summary>
	Dictionary<HarmType, bool> protectedTypes = new Dictionary<HarmType, bool> ();
	Dictionary<string, bool> protectedTags = new Dictionary<string, bool> ();
	
	/// <summary>
	/// A harmer may hurt this object at most once per physics step; the list is emptied every FixedUpdate.
	/// </summary>
	List<GameObject> recentHarmers = new List<GameObject> ();
	
	void Start ()
	{
		foreach (var type in imperviousToTypes)
		{
			protectedTypes.Add (type, true);
		}
		
		foreach (var tag in imperviousToTags)
		{
			protectedTags.Add (tag, true);
		}
	}
	
	void FixedUpdate ()
	{
		recentHarmers.Clear ();
	}
	
	public bool ApplyHarm (Harm.HarmInfo qualities, float harmValue, GameObject parentObj)
	{
		// Any one match rejects the hit and leaves current and the harmer list untouched.
		if (protectedTypes.ContainsKey (qualities.type) 
		    ||  protectedTags.ContainsKey (qualities.tag) 
		    || recentHarmers.Contains (parentObj))
		{
			return false;
		}
		
		current -= harmValue;
		// Example: current 3, harm 5, min 0 gives 0, not -2.
		current = Mathf.Max (min, current);
		
		// A null harmer is never recorded, so it is not limited to one hit per step.
		if (parentObj != null)
		{
			recentHarmers.Add (parentObj);
		}
		
		return true;
	}
}
