/*
 * Gives the object a random lifetime between the minimum and maximum seconds and counts it down
 * each frame. When the time runs out, the object is deactivated for reuse or destroyed.
 */
using UnityEngine;

public class TimedDestructer : MonoBehaviour {
	public float maxSecondsToDestruct;
	public float minSecondsToDestruct;
	private float timeRemaining;
	
	[Tooltip("Handy if you're using a pooling system")]
	public bool resetOnAwake = false;
	
	[Tooltip("Handy if you're using a pooling system")]
	public bool disableOnTimeout = false;
	
	private bool started = false;
	
	void Awake () 
	{
		if (resetOnAwake || started==false)
		{
			// With float arguments the result lies between both bounds, so a minimum of 2 and a
			// maximum of 5 give a lifetime of 2 to 5 seconds.
			timeRemaining = UnityEngine.Random.Range(minSecondsToDestruct, maxSecondsToDestruct);
			started = true;
		}
	}
	
	void Update () 
	{
		timeRemaining -= Time.deltaTime;
		if (timeRemaining <= 0)
		{
			if (disableOnTimeout)
			{
				gameObject.SetActive(false);
			}
			else
			{
				Destroy(gameObject);	
			}
		}
	}
}
