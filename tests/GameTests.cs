/*
 * Drives the game as the example does: Program.Start registers both levels, makes the curse and
 * builds level 0, then each test feeds presses and frames and checks velocities, objects, scenes,
 * the curse's counters and the camera's chain. Expected velocities follow from the stubs' physics,
 * where AddForce adds force × 0.02 / mass and gravity adds -9.81 per second. The rendered chain is
 * read back from RenderTextures, which record what each Blit drew from and with.
 */
using System;
using System.IO;
using Colorful;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

/// <summary>
/// The game as example/ joins it: the curse, then level 0.
/// </summary>
public class GameTests : World
{
	/// <summary>
	/// xUnit builds a new instance for each test, so each test starts from Program.Start; Engine's
	/// lists are static and Start adds to them.
	/// </summary>
	public GameTests ()
	{
		Program.Start ();
	}

	/// <summary>
	/// This is read anew each time, since a reload makes a new player.
	/// </summary>
	static Rigidbody2D Body => Program.player.GetComponent<Rigidbody2D> ();

	[Fact]
	public void OnePressMovesForwardAndAPressAfterThePauseStartsANewBurst ()
	{
		Press (1);
		Press (1);
		Assert.Equal (4f, Body.velocity.x, 3);
		Assert.Equal (0f, Body.velocity.y, 3);
	}

	/// <summary>
	/// 7.019 is the jump's 8 less 0.981, which is gravity's 9.81 over a 0.1 s frame.
	/// </summary>
	[Theory]
	[InlineData (2, 1f, 7.019f)]
	[InlineData (5, 5f, 0f)]
	[InlineData (6, 0f, 0f)]
	[InlineData (7, -1f, 0f)]
	[InlineData (8, 1f, 0f)]
	public void EachBurstRunsItsAction (int presses, float x, float y)
	{
		Body.velocity = new Vector2 (1f, 0f);
		Press (presses);
		Assert.Equal (x, Body.velocity.x, 3);
		Assert.Equal (y, Body.velocity.y, 3);
	}

	[Fact]
	public void PlayerKissesJumpsWithItsMidAirObjectsStopsAndDies ()
	{
		var player = Program.player;
		var kisser = player.GetComponent<KissBlowPlayer> ();
		var wings = new GameObject ("wings");
		var boots = new GameObject ("boots");
		kisser.objectsActivatedMidAir = new[] { wings };
		kisser.objectsDeactivatedMidAir = new[] { boots };
		kisser.blowKiss ();
		// The mouth is at (0.8, 0.7): the player's (0, 0.5) plus the child's local (0.8, 0.2).
		Assert.Equal (kisser.kissEmissionPoint.position, Find ("kiss(Clone)").transform.position);
		Run (1);
		Assert.False (wings.activeSelf);
		Assert.True (boots.activeSelf);
		kisser.jump ();
		// 400 × 0.02 / 1 = 8, because AddForce spreads the force over one 0.02 s step of the body
		// of mass 1.
		Assert.Equal (8f, Body.velocity.y, 3);
		Run (2);
		Assert.True (wings.activeSelf);
		Assert.False (boots.activeSelf);
		kisser.stop ();
		Assert.Equal (Vector2.zero, Body.velocity);
		kisser.die ();
		// Destroy only queues the player, which leaves Engine.objects in the frame's EndFrame.
		Run (1);
		Assert.DoesNotContain (player, Engine.objects);
	}

	[Fact]
	public void AKissParalysesTheEnemyForItsTime ()
	{
		var harm = Find ("enemy").GetComponent<Harm> ();
		Press (3);
		// The clone's front edge starts at 0.9 and the level 0 enemy's near edge is at 3.5, so at
		// 5 units/s it closes the 2.6 gap in about 0.52 s.
		Run (5);
		Assert.Null (Find ("kiss(Clone)"));
		Assert.False (Find ("anger").activeSelf);
		Assert.Equal (0f, harm.value);
		Run (35);
		Assert.False (Find ("anger").activeSelf);
		Run (10);
		Assert.True (Find ("anger").activeSelf);
		Assert.Equal (5f, harm.value);
	}

	[Fact]
	public void ASecondKissReplacesTheTimeLeftAndTheHarmComesBack ()
	{
		var receiver = Find ("enemy").GetComponent<KissReceiver> ();
		Run (1);
		receiver.Kiss ();
		Run (30);
		receiver.Kiss (0.5f, 1f);
		Run (25);
		Assert.False (Find ("anger").activeSelf);
		Run (10);
		Assert.True (Find ("anger").activeSelf);
		Assert.Equal (5f, receiver.GetComponent<Harm> ().value);
	}

	[Fact]
	public void DeathCostsALifeAndRestartsAndTheExitLoadsTheNextLevel ()
	{
		var first = Program.player;
		Press (10);
		Assert.NotSame (first, Program.player);
		Assert.Equal (0, SceneManager.GetActiveScene ().buildIndex);
		Assert.Equal (999, KissBlowCurse.instance.livesRemaining);
		// The player's box now overlaps the exit trigger, so the next Step sends OnTriggerEnter2D
		// to both objects.
		Program.player.transform.position = Find ("exit").transform.position;
		Run (1);
		Assert.Equal (1, SceneManager.GetActiveScene ().buildIndex);
		Assert.Equal (999, KissBlowCurse.instance.livesRemaining);
	}

	[Theory]
	[InlineData (0, 100f)]
	[InlineData (1000, 0.05f)]
	public void NoLivesOrNoTimeFailsTheRun (int lives, float seconds)
	{
		var log = new StringWriter ();
		Console.SetOut (log);
		// The load only takes effect in the next frame's EndFrame.
		SceneManager.LoadScene (1);
		Run (1);
		KissBlowCurse.instance.livesRemaining = lives;
		KissBlowCurse.instance.secondsRemaining = seconds;
		Program.player.GetComponent<KissBlowPlayer> ().die ();
		Run (1);
		Assert.Contains ("FAIL", log.ToString ());
		Assert.Equal (0, SceneManager.GetActiveScene ().buildIndex);
		Assert.Equal (999, KissBlowCurse.instance.livesRemaining);
		// 10800 s is three hours.
		Assert.Equal (10800f, KissBlowCurse.instance.secondsRemaining);
	}

	[Fact]
	public void CurseShowsTheTimeAndLivesLeftAndIsKeptAcrossLevels ()
	{
		var curse = KissBlowCurse.instance;
		curse.secondsRemaining = 3661.5f;
		SceneManager.LoadScene (1);
		Run (1);
		// 3661.5 s is 1 h, 1 min and 1 s, plus a half second that the readout drops.
		Assert.Equal ("01:01:01", curse.timeReadout.text);
		Assert.Equal ("1000", curse.livesReadout.text);
		Assert.Contains (curse.gameObject, Engine.objects);
		Assert.Contains (curse.timeReadout.gameObject, Engine.objects);
	}

	[Fact]
	public void CameraRendersThroughTheVintageLookupThenTheVignette ()
	{
		// With a target texture the last effect draws into screen, and each RenderTexture records
		// what drew into it, so the chain can be walked back.
		var screen = Find ("camera").GetComponent<Camera> ().targetTexture = new RenderTexture ();
		Run (1);
		Assert.Equal ("Hidden/Colorful/TV Vignette", screen.drawnWith.shader.name);
		Assert.Equal (new Vector4 (25f, 0.2f, 0f, 0f), screen.drawnWith.GetVector ("_Params"));
		var filtered = (RenderTexture)screen.drawnFrom;
		Assert.Equal ("Hidden/Colorful/Lookup Filter", filtered.drawnWith.shader.name);
		Assert.Equal ("Hudson", filtered.drawnWith.GetTexture ("_LookupTex").name);
	}

	[Fact]
	public void AChangedFilterLoadsItsLookupAndNoneOrAFullOffsetCopyTheImage ()
	{
		var camera = Find ("camera");
		var screen = camera.GetComponent<Camera> ().targetTexture = new RenderTexture ();
		camera.GetComponent<TVVignette> ().Offset = 1f;
		camera.GetComponent<VintageFast> ().Filter = Vintage.InstragramFilter.Amaro;
		Run (1);
		// A null drawnWith means the vignette's image came from Blit with no material, which is a
		// plain copy.
		Assert.Null (screen.drawnWith);
		Assert.Equal ("Amaro", ((RenderTexture)screen.drawnFrom).drawnWith.GetTexture ("_LookupTex").name);
		camera.GetComponent<VintageFast> ().Filter = Vintage.InstragramFilter.None;
		Run (1);
		Assert.Null (((RenderTexture)screen.drawnFrom).drawnWith);
	}
}
