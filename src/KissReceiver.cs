/*
 * Puts this object into a timed paralysis when kissed. During paralysis it hides paralyzeContainer
 * and can zero its Harm value, then restores both when the timer runs out.
 */
using UnityEngine;

public class KissReceiver : MonoBehaviour
{
	public float baseParalysisTime = 4f;
	
	public GameObject paralyzeContainer;
	
	public bool paralysisDisablesHarm;
	
	float paralysisTimeRemaining;
	bool isParalyzed = false;
	
	float defaultHarm;
	Harm harm;
	
	void Start ()
	{
		harm = gameObject.GetComponent <Harm> ();
	}
	
	void Update ()
	{
		if (isParalyzed)
		{
			paralysisTimeRemaining -= Time.deltaTime;
		
			if (paralysisTimeRemaining <= 0f)
			{
				ClearParalysis ();
			}
		}
	}
	
	public void ClearParalysis ()
	{
		isParalyzed = false;
		paralysisTimeRemaining = 0f;
		
		paralyzeContainer.SetActive (true);
		
		if (paralysisDisablesHarm && harm != null)
		{
			harm.value = defaultHarm;
		}
	}
	
	public void Kiss (float multiplier = 1f, float addition = 0f)
	{
		// The original harm value is saved only on the first kiss; a repeat kiss while paralyzed
		// would otherwise overwrite it with 0.
		if (!isParalyzed)
		{
			if (paralysisDisablesHarm && harm != null)
			{
				defaultHarm = harm.value;
				harm.value = 0f;
			}
		}
		
		isParalyzed = true;
		
		paralyzeContainer.SetActive (false);
		// Each kiss restarts the timer rather than adding to it: base 4, multiplier 2 and addition
		// 1 give 9 seconds.
		paralysisTimeRemaining = baseParalysisTime * multiplier + addition;
	}
}
