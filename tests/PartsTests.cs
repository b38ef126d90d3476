/*
 * Tests the game's part components by building objects in a fresh world, stepping frames and
 * checking health values, poses and which objects remain in Engine.objects. World's constructor
 * resets the engine and static registries, then runs four frames before each test. Run steps 0.1 s
 * frames unless told otherwise. Find returns the last live object of a name, so null means none of
 * that name remains.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

public class PartsTests : World
{
	/// <summary>
	/// Builds a one-unit box at the origin with gravity off so it does not fall from under the
	/// overlapping boxes; tests read its starting health as 10.
	/// </summary>
	static Health Target ()
	{
		var target = Program.Box ("target", 0f, 0f, 1f, 1f);
		target.AddComponent<Rigidbody2D> ().gravityScale = 0f;
		return target.AddComponent<Health> ();
	}

	[Fact]
	public void HarmTakesItsValueOncePerContact ()
	{
		var health = Target ();
		// The box at x 0.9 overlaps the target for all three frames, yet health drops only from 10
		// to 7, one hit of 3.
		Program.Box ("spikes", 0.9f, 0f, 1f, 1f).AddComponent<Harm> ().value = 3f;
		Run (3);
		Assert.Equal (7f, health.current);
	}

	[Fact]
	public void ContinuousHarmIsPerSecondWhileTouchingAndNeverBelowMin ()
	{
		var health = Target ();
		health.min = 5f;
		var harm = Program.Box ("fire", 0.9f, 0f, 1f, 1f).AddComponent<Harm> ();
		harm.continuousDamage = true;
		harm.value = 2f;
		// Ten 0.1 s frames at 2 per second cost 1.8, so nine of them dealt damage; thirty more
		// would reach 2, but min holds it at 5.
		Run (10);
		Assert.Equal (8.2f, health.current, 3);
		Run (30);
		Assert.Equal (5f, health.current);
	}

	[Fact]
	public void HarmIsRefusedForImperviousTypesAndTagsLandsOncePerFrameAndThenRemovesTheHarmer ()
	{
		var health = new GameObject ("target").AddComponent<Health> ();
		health.imperviousToTypes = new[] { HarmType.KillZone };
		health.imperviousToTags = new[] { "water" };
		var harm = new GameObject ("harmer").AddComponent<Harm> ();
		harm.destroyOnHit = true;
		harm.gameObject.AddComponent<Health> ();
		harm.gameObject.AddComponent<Destructible> ();
		Run (1);
		// Contacts are sent as messages, so no overlap is needed; the KillZone type and then the
		// water tag are each refused, leaving 10 and the harmer alive.
		var contact = new Collision { gameObject = health.gameObject };
		harm.qualities.type = HarmType.KillZone;
		harm.gameObject.SendMessage ("OnCollisionEnter", contact);
		harm.qualities.type = HarmType.Projectile;
		harm.qualities.tag = "water";
		harm.gameObject.SendMessage ("OnCollisionEnter", contact);
		Run (1);
		Assert.Equal (10f, health.current);
		Assert.Contains (harm.gameObject, Engine.objects);
		harm.qualities.tag = "";
		// With the tag cleared, two contacts in one frame cost 1 in all, and destroyOnHit then
		// removes the harmer.
		harm.gameObject.SendMessage ("OnCollisionEnter", contact);
		harm.gameObject.SendMessage ("OnCollisionEnter", contact);
		Run (1);
		Assert.Equal (9f, health.current);
		Assert.DoesNotContain (harm.gameObject, Engine.objects);
	}

	[Fact]
	public void AnObjectWithoutHealthIsRemovedAndLeavesItsDeathSpawnOnce ()
	{
		var room = new GameObject ("room");
		var crate = Program.Box ("crate", 2f, 3f, 1f, 1f);
		crate.transform.parent = room.transform;
		crate.transform.rotation = new Quaternion { z = 1f };
		crate.AddComponent<Health> ().current = 0f;
		var destructible = crate.AddComponent<Destructible> ();
		destructible.deathSpawn = Engine.Prefab ("debris");
		// Health is already 0 when Destruct is called; one clone of the debris prefab takes the
		// crate's position, parent and rotation.
		destructible.Destruct ();
		Run (1);
		Assert.DoesNotContain (crate, Engine.objects);
		var debris = Assert.Single (Engine.objects, o => o.name == "debris(Clone)");
		Assert.Equal (crate.transform.position, debris.transform.position);
		Assert.Same (room.transform, debris.transform.parent);
		Assert.Equal (crate.transform.rotation, debris.transform.rotation);
	}

	[Fact]
	public void ADestroyedObjectLeavesItsPrefabUnlessItsSceneUnloadsOrTheApplicationQuits ()
	{
		var bombs = new[] { new GameObject ("bomb"), new GameObject ("bomb"), new GameObject ("bomb") };
		foreach (var bomb in bombs)
		{
			bomb.transform.position = new Vector3 (1f, 2f, 0f);
			bomb.transform.rotation = new Quaternion { z = 1f };
			bomb.AddComponent<DestroyToSpawn> ().prefabToSpawn = Engine.Prefab ("smoke");
		}
		UnityEngine.Object.Destroy (bombs[0]);
		Run (1);
		Assert.Equal (bombs[0].transform.position, Find ("smoke(Clone)").transform.position);
		Assert.Equal (bombs[0].transform.rotation, Find ("smoke(Clone)").transform.rotation);
		// bombs[1] goes with the load and bombs[2] is kept; the null Find shows the unload spawned
		// no smoke and also removed the first smoke.
		UnityEngine.Object.DontDestroyOnLoad (bombs[2]);
		Engine.AddScene (1, () => { });
		SceneManager.LoadScene (1);
		Run (1);
		Assert.Null (Find ("smoke(Clone)"));
		Engine.Quit ();
		UnityEngine.Object.Destroy (bombs[2]);
		Run (1);
		Assert.Null (Find ("smoke(Clone)"));
	}

	[Fact]
	public void HoldingTheButtonActivatesTheTargetAndReleasingUnsetsItUnlessTurnedOff ()
	{
		var lamp = new GameObject ("lamp");
		var input = new GameObject ("switch").AddComponent<InputToActivate> ();
		input.target = lamp;
		// With unset true the lamp goes off on release; with false it stays active.
		foreach (var unset in new[] { true, false })
		{
			input.unsetWhileNotHeld = unset;
			Engine.SetButton ("Jump", true);
			Run (1);
			Assert.True (lamp.activeSelf);
			Engine.SetButton ("Jump", false);
			Run (1);
			Assert.Equal (!unset, lamp.activeSelf);
		}
	}

	[Fact]
	public void KeptObjectsSurviveALoadAndALaterOneOfAUuidIsDestroyed ()
	{
		Engine.AddScene (1, () => { });
		var noise = new GameObject ("noise");
		var first = new GameObject ("first").AddComponent<ThereCanBeOnlyOne> ();
		var second = new GameObject ("second");
		second.AddComponent<ThereCanBeOnlyOne> ();
		// The load removes the plain noise object; first keeps its registry entry, while second, a
		// later holder of the same key, is destroyed.
		SceneManager.LoadScene (1);
		Run (1);
		Assert.DoesNotContain (noise, Engine.objects);
		Assert.Contains (first.gameObject, Engine.objects);
		Assert.DoesNotContain (second, Engine.objects);
		Assert.Same (first, ThereCanBeOnlyOne.theOnes[""]);
	}

	[Fact]
	public void DestroyTheOldOneLetsTheNewestReplaceTheOldObject ()
	{
		var old = new GameObject ("old");
		old.AddComponent<ThereCanBeOnlyOne> ();
		var prefab = Engine.Prefab ("new");
		prefab.AddComponent<ThereCanBeOnlyOne> ().destroyTheOldOne = true;
		var newest = UnityEngine.Object.Instantiate (prefab);
		Run (1);
		Assert.DoesNotContain (old, Engine.objects);
		Assert.Same (newest.GetComponent<ThereCanBeOnlyOne> (), ThereCanBeOnlyOne.theOnes[""]);
	}

	[Theory]
	[InlineData (false)]
	[InlineData (true)]
	public void TimedDestructerDestroysOrDisablesAfterItsRandomDelay (bool disable)
	{
		var prefab = Engine.Prefab ("flash");
		var timer = prefab.AddComponent<TimedDestructer> ();
		timer.minSecondsToDestruct = 0.45f;
		timer.maxSecondsToDestruct = 0.55f;
		timer.disableOnTimeout = disable;
		var flash = UnityEngine.Object.Instantiate (prefab);
		// Four frames are 0.4 s, under the 0.45 s minimum; two more reach 0.6 s, past the 0.55 s
		// maximum, whatever delay was drawn.
		Run (4);
		Assert.True (flash.activeSelf && Engine.objects.Contains (flash));
		Run (2);
		Assert.Equal (disable, Engine.objects.Contains (flash));
		Assert.Equal (!disable, flash.activeSelf);
	}

	[Fact]
	public void TimedImpulseTurnsTheRelativeForceAndKeepsTheOvershoot ()
	{
		var rocket = new GameObject ("rocket");
		var body = rocket.AddComponent<Rigidbody2D> ();
		body.gravityScale = 0f;
		body.rotation = 90f;
		var impulse = rocket.AddComponent<TimedImpulseForce2D> ();
		impulse.interval = 1f;
		impulse.globalForceToApply = new Vector2 (50f, 0f);
		impulse.relativeForceToApply = new Vector2 (50f, 0f);
		// Steps of 0.7 s fire at 1.4 keeping 0.4, then at 1.1, giving two impulses; resetting to
		// zero would give one. Each adds 1 to x and 1 to y from the relative force turned 90°.
		Run (3, 0.7f);
		Assert.Equal (2f, body.velocity.x, 3);
		Assert.Equal (2f, body.velocity.y, 3);
	}

	[Fact]
	public void TimedSpawnerCopiesItsPrefabAtItsOwnPlaceEveryInterval ()
	{
		var nest = new GameObject ("nest").AddComponent<TimedSpawner> ();
		nest.transform.position = new Vector3 (3f, 4f, 0f);
		nest.spawnPrefab = Engine.Prefab ("egg");
		nest.interval = 1f;
		// 1.5 s passes one interval, so one egg sits at the nest; 2 s adds the second.
		Run (3, 0.5f);
		Assert.Equal (nest.transform.position, Find ("egg(Clone)").transform.position);
		Run (1, 0.5f);
		Assert.Equal (2, Engine.objects.Count (o => o.name == "egg(Clone)"));
	}
}
