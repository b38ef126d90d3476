using UnityEngine;

/// <summary>
/// Counts quick presses into one burst and runs one action when the window passes without another
/// press.
/// </summary>
public class KissBlowControls : MonoBehaviour
{
	public KissBlowPlayer player;
	
	private int pressesSoFar;
	
	private float timeOfLastPress;
	/// <summary>
	/// For example, three presses 0.2s apart, then 0.35s of silence, triggers blowKiss. Counts 8, 9
	/// and above 10 do nothing.
	/// </summary>
	public float consecutivePressWindow = .35f;
	
	public string buttonName = "Jump";
	
	/// <summary>
	/// Starts true so nothing fires before the first press.
	/// </summary>
	private bool handledInput = true;

	void Start ()
	{
	}

	void Update ()
	{
		float timeSinceLast = Time.time - timeOfLastPress;
	
		if (Input.GetButtonDown (buttonName))
		{
			//it's been within the window of time since you last pressed the button
			//so increase
			if (timeSinceLast <= consecutivePressWindow)
			{
				pressesSoFar += 1;
			}
			//never mind, make this the first press and clear what was there before
			else
			{			
				pressesSoFar = 1;
				
				// Only the first press of a burst rearms handling.
				handledInput = false;
			}
			
			timeOfLastPress = Time.time;
		}
		//no further press within the window of time
		//so act on the presses so far
		else if (!handledInput && timeSinceLast > consecutivePressWindow)
		{
			handleInput (pressesSoFar);
		}

	}
	
	void handleInput (int numPresses)
	{
		switch (numPresses)
		{
		case 1:
			player.moveForward ();
			break;
		case 2:
			player.jump ();
			break;
		case 3:
			player.blowKiss ();
			break;
		case 4:
			player.eatLunch ();
			break;
		case 5:
			player.moveForward (2f);
			break;
		case 6:
			player.stop ();
			break;
		case 7:
			player.moveForward (-1f);
			break;
		case 10:
			player.die ();
			break;
		}
		
		handledInput = true;
	}
}
