using System.Linq;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior (DisableTestParallelization = true)]

/// <summary>
/// Each test starts in an empty world 0.4 s in, so that its first press starts a burst.
/// </summary>
public abstract class World
{
	protected World ()
	{
		Engine.Reset ();
		ThereCanBeOnlyOne.theOnes.Clear ();
		DestroyToSpawn.blockDeathSpawns = false;
		Run (4);
	}

	protected static void Run (int frames, float deltaTime = 0.1f)
	{
		for (int i = 0; i < frames; i++)
		{
			Engine.RunFrame (deltaTime);
		}
	}

	/// <summary>
	/// Presses of "Jump" 0.2 s apart, then the pause that ends the burst.
	/// </summary>
	protected static void Press (int presses)
	{
		for (int i = 0; i < presses; i++)
		{
			Engine.SetButton ("Jump", true);
			Run (1);
			Engine.SetButton ("Jump", false);
			Run (1);
		}
		Run (3);
	}

	protected static GameObject Find (string name)
	{
		return Engine.objects.LastOrDefault (o => o.name == name);
	}
}
