// Does Unity's part for the game: builds its two levels in code, makes the curse, then runs one frame of
// 0.1 s for each character of standard input: 'x' holds the "Jump" button, '.' leaves it up.
using System;
using Colorful;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

/// <summary>
/// BuildLevel reassigns this on every build, so after a scene load it is the new level's player,
/// not the first one made.
/// </summary>
public static class Program
{
	public static GameObject player;

	static void Main ()
	{
		Start ();
		
		int key;
		// Console.Read gives -1 at the end of input. Any other character, such as a newline, is
		// read and skipped without a frame, so "x.x\n" runs three frames, 0.3 s in all.
		while ((key = Console.Read ()) >= 0)
		{
			if (key == 'x' || key == '.')
			{
				// The button stays as last set, and Input.GetButtonDown compares it with the frame
				// before, so "xx" is one press held for two frames.
				Engine.SetButton ("Jump", key == 'x');
				Engine.RunFrame (0.1f);
			}
		}
		
		Engine.Quit ();
		var curse = KissBlowCurse.instance;
		Console.WriteLine ("time " + curse.timeReadout.text + ", lives " + curse.livesReadout.text + ", scene " + SceneManager.GetActiveScene ().buildIndex + ", player at " + player.transform.position);
	}
	
	/// <summary>
	/// Registers the levels, makes the curse and loads scene 0.
	/// </summary>
	public static void Start ()
	{
		Engine.AddScene (0, () => BuildLevel (4f, 8f));
		Engine.AddScene (1, () => BuildLevel (6f, 10f));
		
		var curseObject = new GameObject ("curse");
		var curse = curseObject.AddComponent<KissBlowCurse> ();
		// As children of the curse object, the readouts are kept through a scene load whenever it
		// is, because Engine's keep check walks up the parents.
		curse.timeReadout = Child (curseObject, "time", 0f, 0f).gameObject.AddComponent<Text> ();
		curse.livesReadout = Child (curseObject, "lives", 0f, 0f).gameObject.AddComponent<Text> ();
		curseObject.AddComponent<PersistAfterLevelUnload> ();
		
		SceneManager.LoadScene (0);
		// LoadScene only records the index. This zero-length frame applies it in EndFrame and
		// builds level 0, whose components get Start on the next frame.
		Engine.RunFrame (0f);
	}
	
	/// <summary>
	/// Ground from x = -5 to 35, the player at 0, an enemy at enemyX, the exit at exitX, and a camera.
	/// </summary>
	static void BuildLevel (float enemyX, float exitX)
	{
		// A centre of 15 and a width of 40 span x = -5 to 35. A centre of -0.5 and a height of 1
		// put the top at 0, where the player's bottom rests.
		Box ("ground", 15f, -0.5f, 40f, 1f);
		
		// A prefab is not in Engine.objects, so it is neither simulated nor awoken. Its clones get
		// these public fields, including the level 5 units/s velocity with no gravity.
		var kiss = Engine.Prefab ("kiss");
		kiss.AddComponent<BoxCollider2D> ().size = new Vector2 (0.2f, 0.2f);
		var kissBody = kiss.AddComponent<Rigidbody2D> ();
		kissBody.gravityScale = 0f;
		kissBody.velocity = new Vector2 (5f, 0f);
		kiss.AddComponent<Kiss> ();
		
		player = Box ("player", 0f, 0.5f, 1f, 1f);
		var kisser = player.AddComponent<KissBlowPlayer> ();
		kisser.body = player.AddComponent<Rigidbody2D> ();
		kisser.jumpForce = 400f;
		// This point is 0.005 below the player's bottom edge at -0.5, so a ray from here starts
		// outside the player's own box, which Physics2D.Raycast would report because it counts a
		// box holding the origin.
		kisser.groundRaycastTransform = Child (player, "feet", 0f, -0.505f);
		kisser.kissEmissionPoint = Child (player, "mouth", 0.8f, 0.2f);
		kisser.kissSpawnPrefab = kiss;
		player.AddComponent<KissBlowControls> ().player = kisser;
		player.AddComponent<Health> ();
		player.AddComponent<Destructible> ();
		player.AddComponent<DestroyToCallback> ();
		
		var enemy = Box ("enemy", enemyX, 0.5f, 1f, 1f);
		var harm = enemy.AddComponent<Harm> ();
		harm.continuousDamage = true;
		harm.value = 5f;
		enemy.AddComponent<Health> ();
		enemy.AddComponent<Destructible> ();
		var receiver = enemy.AddComponent<KissReceiver> ();
		receiver.paralyzeContainer = Child (enemy, "anger", 0f, 0.7f).gameObject;
		receiver.paralysisDisablesHarm = true;
		
		var exit = Box ("exit", exitX, 1f, 1f, 2f);
		// As a trigger, the exit is never a wall that bodies are pushed out of, and overlaps with
		// it send OnTrigger messages instead of OnCollision ones.
		exit.GetComponent<BoxCollider2D> ().isTrigger = true;
		exit.AddComponent<OverlapToCallback> ();
		
		var logic = new GameObject ("logic").AddComponent<KissBlowGameLogic> ();
		logic.player = player;
		logic.exit = exit;
		
		var camera = new GameObject ("camera");
		// Camera.Render runs the effects in the order they are added here, so the vintage filter's
		// image is the vignette's source.
		camera.AddComponent<Camera> ();
		camera.AddComponent<VintageFast> ().Filter = Vintage.InstragramFilter.Hudson;
		camera.AddComponent<TVVignette> ();
	}
	
	public static GameObject Box (string name, float x, float y, float width, float height)
	{
		var box = new GameObject (name);
		box.transform.position = new Vector3 (x, y, 0f);
		box.AddComponent<BoxCollider2D> ().size = new Vector2 (width, height);
		return box;
	}
	
	public static Transform Child (GameObject parent, string name, float x, float y)
	{
		var child = new GameObject (name).transform;
		child.parent = parent.transform;
		child.localPosition = new Vector3 (x, y, 0f);
		return child;
	}
}
