// A stand-in for Unity's engine, not Unity: the host's frame loop, scenes, time, input, logging and
// random numbers. A host registers its scenes, sets the buttons held and runs the frames here.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	public static class Engine
	{
		internal static List<GameObject> objects = new List<GameObject> ();
		internal static List<Object> destroying = new List<Object> ();
		internal static Dictionary<int, Action> scenes = new Dictionary<int, Action> ();
		internal static Dictionary<string, bool> buttons = new Dictionary<string, bool> ();
		internal static Dictionary<string, bool> buttonsBefore = new Dictionary<string, bool> ();
		internal static int activeScene;
		internal static int sceneToLoad = -1;
		internal static bool unloading;

		public static void AddScene (int buildIndex, Action build)
		{
			scenes[buildIndex] = build;
		}

		/// <summary>
		/// An object kept out of the running scene, to be instantiated.
		/// </summary>
		public static GameObject Prefab (string name)
		{
			return new GameObject (name, false);
		}

		public static void SetButton (string buttonName, bool held)
		{
			buttons[buttonName] = held;
		}

		/// <summary>
		/// Starts, FixedUpdates and Updates, the physics step, the end-of-frame destroys and scene loads, then the
		/// cameras' effects.
		/// </summary>
		public static void RunFrame (float deltaTime)
		{
			Time.deltaTime = deltaTime;
			Time.time += deltaTime;
			var behaviours = Live ().SelectMany (o => o.components).OfType<MonoBehaviour> ().ToList ();
			foreach (var behaviour in behaviours.Where (b => !b.started))
			{
				behaviour.started = true;
				Send (behaviour, "Start");
			}
			foreach (var behaviour in behaviours.Where (b => b.gameObject.activeSelf))
			{
				Send (behaviour, "FixedUpdate");
				Send (behaviour, "Update");
			}
			Physics2D.Step (deltaTime);
			EndFrame ();
			foreach (var camera in Live ().Select (o => o.GetComponent<Camera> ()).Where (c => c != null))
			{
				camera.Render ();
			}
			buttonsBefore = new Dictionary<string, bool> (buttons);
		}

		public static void Quit ()
		{
			foreach (var component in objects.SelectMany (o => o.components).ToList ())
			{
				Send (component, "OnApplicationQuit");
			}
		}

		public static void Reset ()
		{
			objects.Clear ();
			destroying.Clear ();
			scenes.Clear ();
			buttons.Clear ();
			buttonsBefore.Clear ();
			activeScene = 0;
			sceneToLoad = -1;
			Time.time = 0f;
			Physics2D.contacts.Clear ();
		}

		internal static List<GameObject> Live ()
		{
			return objects.Where (o => o.activeSelf).ToList ();
		}

		/// <summary>
		/// Calls the method of that name, private ones included, with as many args as it takes.
		/// </summary>
		internal static void Send (Component component, string message, params object[] args)
		{
			var method = component.GetType ().GetMethod (message, BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance);
			method?.Invoke (component, BindingFlags.DoNotWrapExceptions, null, args.Take (method.GetParameters ().Length).ToArray (), null);
		}

		static void EndFrame ()
		{
			while (true)
			{
				Flush ();
				if (sceneToLoad < 0)
				{
					return;
				}
				var index = sceneToLoad;
				sceneToLoad = -1;
				if (!scenes.TryGetValue (index, out var build))
				{
					Debug.Log ("Scene " + index + " couldn't be loaded");
					continue;
				}
				objects.Where (o => !IsKept (o)).ToList ().ForEach (Object.Destroy);
				unloading = true;
				Flush ();
				unloading = false;
				activeScene = index;
				build ();
			}
		}

		static bool IsKept (GameObject obj)
		{
			for (var transform = obj.transform; transform != null; transform = transform.parent)
			{
				if (transform.gameObject.kept)
				{
					return true;
				}
			}
			return false;
		}

		static void Flush ()
		{
			while (destroying.Count > 0)
			{
				var target = destroying[0];
				destroying.RemoveAt (0);
				if (target is GameObject obj && objects.Remove (obj))
				{
					obj.components.ForEach (component => Send (component, "OnDestroy"));
				}
				else if (target is Component component && component.gameObject.components.Remove (component))
				{
					Send (component, "OnDestroy");
				}
			}
		}
	}

	public static class Time
	{
		public static float time { get; internal set; }
		public static float deltaTime { get; internal set; }
	}

	public static class Input
	{
		public static bool GetButton (string buttonName)
		{
			return Engine.buttons.GetValueOrDefault (buttonName);
		}

		/// <summary>
		/// Held this frame and not the one before.
		/// </summary>
		public static bool GetButtonDown (string buttonName)
		{
			return GetButton (buttonName) && !Engine.buttonsBefore.GetValueOrDefault (buttonName);
		}
	}

	public static class Debug
	{
		public static void Log (object message)
		{
			Console.WriteLine (message);
		}
	}

	public static class Random
	{
		static System.Random generator = new System.Random ();

		public static float Range (float min, float max)
		{
			return min + (float)generator.NextDouble () * (max - min);
		}
	}

	public static class Mathf
	{
		public static float Max (float a, float b)
		{
			return Math.Max (a, b);
		}
	}
}

namespace UnityEngine.SceneManagement
{
	public struct Scene
	{
		public int buildIndex;
		public bool isLoaded;
	}

	/// <summary>
	/// A load takes effect at the end of the frame: every object not kept is destroyed, then the
	/// host builds the scene.
	/// </summary>
	public static class SceneManager
	{
		public static void LoadScene (int sceneBuildIndex)
		{
			Engine.sceneToLoad = sceneBuildIndex;
		}

		public static Scene GetActiveScene ()
		{
			return new Scene { buildIndex = Engine.activeScene, isLoaded = !Engine.unloading };
		}
	}
}
