/*
 * Holds the global countdown and lives for the run and shows both on UI text every frame. Awake
 * publishes the instance so other scripts can reach it by Start or Update. Fail sends play back to
 * scene 0 and resets both counters.
 */
using UnityEngine;

using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class KissBlowCurse : MonoBehaviour
{
	public static KissBlowCurse instance;

	public Text timeReadout;
	public Text livesReadout;
	
	public int livesRemaining = 1000;
	/// <summary>
	/// This is 10800 seconds, three hours.
	/// </summary>
	public float secondsRemaining = 3 * 60 * 60;

	// Use this for initialization
	void Start ()
	{
	}
	
	void Awake ()
	{
		instance = this;
	}
	
	// Update is called once per frame
	void Update ()
	{
		secondsRemaining -= Time.deltaTime;
		
		UpdateUI ();
	}
	
	public void SubtractLife ()
	{
		livesRemaining -= 1;
	}
	
	public void UpdateUI ()
	{
		livesReadout.text = livesRemaining.ToString ();
		
		var timeSpan = System.TimeSpan.FromSeconds (secondsRemaining);
		
		// Only hours, minutes and seconds appear in the format; for example, 10799.5 seconds shows
		// as 02:59:59.
		timeReadout.text = string.Format("{0:D2}:{1:D2}:{2:D2}", 
			timeSpan.Hours, 
			timeSpan.Minutes, 
			timeSpan.Seconds, 
			timeSpan.Milliseconds);
	}
	
	public void Fail ()
	{
		Debug.Log ("FAIL");
		SceneManager.LoadScene (0);
		
		livesRemaining = 999;
		secondsRemaining = 3 * 60 * 60;
	}
}
