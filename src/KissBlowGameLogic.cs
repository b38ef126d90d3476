using UnityEngine;
using UnityEngine.SceneManagement;

public class KissBlowGameLogic : MonoBehaviour
{
	public GameObject player;
	public GameObject exit;
	
	private bool levelWon = false;
	
	void Start ()
	{
		AddListeners ();
	}
	
	void AddListeners ()
	{
		player.GetComponent <DestroyToCallback> ().handler += playerDeathCallback;
		
		exit.GetComponent <OverlapToCallback> ().handler += playerWinCallback;
	}
	
	void ClearListeners ()
	{
		player.GetComponent <DestroyToCallback> ().handler -= playerDeathCallback;
		
		exit.GetComponent <OverlapToCallback> ().handler -= playerWinCallback;
	}
	
	void Update ()
	{
		// The timer is checked every frame, and listeners are cleared first so the player's
		// destruction during the scene load does not count as a death.
		if (KissBlowCurse.instance.secondsRemaining < 0)
		{
			ClearListeners ();
		
			KissBlowCurse.instance.Fail ();
		
			return;
		}
	}
	
	public void restartLevel ()
	{
		Debug.Log ("restart level");
		SceneManager.LoadScene (UnityEngine.SceneManagement.SceneManager.GetActiveScene ().buildIndex);
		
	}
	
	public void enterNextLevel ()
	{
		var idx = UnityEngine.SceneManagement.SceneManager.GetActiveScene ().buildIndex;
		
		var nextIdx = idx + 1;
		
		
		levelWon = true;
		SceneManager.LoadScene (nextIdx);
	}
	
	void playerDeathCallback (GameObject target)
	{
		// Once the next level is loading, the player being destroyed with the old scene is not
		// counted as a death.
		if (!levelWon)
		{
			Debug.Log ("player died");
			
			if (KissBlowCurse.instance != null)
			{
				KissBlowCurse.instance.SubtractLife ();
				
				// Example: with 0 lives left, SubtractLife makes it -1 and the run fails; with 1
				// left, it becomes 0 and the level restarts.
				if (KissBlowCurse.instance.livesRemaining < 0)
				{
					ClearListeners ();
		
					KissBlowCurse.instance.Fail ();
		
					return;
				}
			}
			
			restartLevel ();
		}
	}
	
	void playerWinCallback (GameObject enteringObject, GameObject enteredExit)
	{
		// The name test is case-sensitive, so "player(Clone)" matches but "Player" does not.
		if (enteringObject == player || enteringObject.name.Contains ("player"))
		{
			enterNextLevel ();
		}
	}
}
