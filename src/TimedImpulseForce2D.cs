/*
 * Pushes a 2D rigidbody once every interval seconds, with one force along the world axes and one
 * along the body's own axes. Start uses the object's own Rigidbody2D when none is assigned.
 */
using UnityEngine;

public class TimedImpulseForce2D : MonoBehaviour {
	public Rigidbody2D body;
	public Vector2 relativeForceToApply = Vector2.zero;
	public Vector2 globalForceToApply = Vector2.zero;
	public float interval = 1.5f;
	public bool resetTimerOnAwake = true;
	
	public float timerOffset = 0f;
	
	private float timeSinceAct = 0;
	
	void Start () 
	{
		if (body == null)
		{
			body = GetComponent<Rigidbody2D>();
		}
		
		// A positive offset brings the first push forward: an offset of 0.5 with an interval of
		// 1.5 fires after 1 second.
		timeSinceAct = timerOffset;
	}
	
	void Awake()
	{
		if (resetTimerOnAwake)
		{
			timeSinceAct = timerOffset;
		}
	}
	
	void Update () 
	{
		timeSinceAct += Time.deltaTime;
		if (timeSinceAct >= interval)
		{
			body.AddForce(globalForceToApply);
			body.AddRelativeForce(relativeForceToApply);
			
			// Subtracting the interval keeps the leftover time, so a timer of 1.6 with an interval
			// of 1.5 carries 0.1 forward. At most one push fires per frame.
			timeSinceAct -= interval;
		}
	}
}
