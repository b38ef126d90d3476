/*
 * Instantiates a prefab every interval seconds at the spawn target's position. When no target is
 * set, it uses this object's transform.
 */
using UnityEngine;

public class TimedSpawner : MonoBehaviour {
	public GameObject spawnPrefab;
	public Transform spawnTarget;
	public float interval = 1.5f; //secons, obviously. Is calculated in Update, unlike Invoke
	public bool resetTimerOnAwake = true;
	
	public float timerOffset = 0f;
	
	private float timeSinceAct = 0;
	
	void Start () 
	{
		if (spawnTarget == null)
		{
			spawnTarget = transform;
		}
		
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
			GameObject newObject = Instantiate(spawnPrefab);
			// Only the position is set, so the copy keeps the prefab's rotation and has no parent.
			newObject.transform.position = spawnTarget.position;
		
			// Keeping the remainder stops the spawn rhythm from drifting. An offset of 1 with an
			// interval of 1.5 gives a first spawn after 0.5 seconds.
			timeSinceAct -= interval;
		}
	}
}
