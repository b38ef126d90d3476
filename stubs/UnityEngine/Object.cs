// A stand-in for Unity's engine, not Unity: objects, components, Instantiate and Destroy, doing what the
// game's scripts rely on. Engine.cs runs the frames.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	/// <summary>
	/// Unlike Unity's Object, == is not overridden here, so a destroyed object or component still
	/// does not compare equal to null.
	/// </summary>
	public class Object
	{
		public string name = "";

		public static void Destroy (Object obj)
		{
			if (!Engine.destroying.Contains (obj))
			{
				Engine.destroying.Add (obj);
			}
		}

		public static void DontDestroyOnLoad (GameObject target)
		{
			target.kept = true;
		}

		/// <summary>
		/// Copies the public fields of each component; a reference to the original or one of its
		/// components points at the copy's.
		/// </summary>
		public static GameObject Instantiate (GameObject original)
		{
			var copy = new GameObject (original.name + "(Clone)");
			copy.layer = original.layer;
			copy.transform.position = original.transform.position;
			copy.transform.rotation = original.transform.rotation;
			var copies = new Dictionary<object, object> { [original] = copy, [original.transform] = copy.transform };
			// Unlike Unity, children and the active state are not copied, so the copy always
			// starts active and without children.
			foreach (var component in original.components.Skip (1))
			{
				copies[component] = copy.Attach ((Component)Activator.CreateInstance (component.GetType ()), false);
			}
			foreach (var component in original.components.Skip (1))
			{
				foreach (var field in component.GetType ().GetFields (BindingFlags.Public | BindingFlags.Instance))
				{
					var value = field.GetValue (component);
					field.SetValue (copies[component], value != null && copies.TryGetValue (value, out var mapped) ? mapped : value);
				}
			}
			copy.components.ForEach (component => copy.Awake (component));
			return copy;
		}
	}

	public class GameObject : Object
	{
		public int layer;
		public readonly Transform transform;
		internal readonly List<Component> components = new List<Component> ();
		internal readonly bool inScene;
		internal bool kept;

		public bool activeSelf { get; private set; } = true;
		public SceneManagement.Scene scene => SceneManagement.SceneManager.GetActiveScene ();

		public GameObject (string name = "") : this (name, true)
		{
		}

		internal GameObject (string name, bool inScene)
		{
			this.name = name;
			this.inScene = inScene;
			transform = AddComponent<Transform> ();
			if (inScene)
			{
				Engine.objects.Add (this);
			}
		}

		/// <summary>
		/// This only sets the flag; Unity also calls OnEnable or OnDisable here, which this stub
		/// never does.
		/// </summary>
		public void SetActive (bool value)
		{
			activeSelf = value;
		}

		/// <summary>
		/// Gives the new component the values of Unity's serializer: an empty array, "", or a new
		/// instance of a [System.Serializable] class for each public field left null.
		/// </summary>
		public T AddComponent<T> () where T : Component, new ()
		{
			var component = new T ();
			foreach (var field in typeof (T).GetFields (BindingFlags.Public | BindingFlags.Instance).Where (f => f.GetValue (component) == null))
			{
				var type = field.FieldType;
				if (type.IsArray)
				{
					field.SetValue (component, Array.CreateInstance (type.GetElementType (), 0));
				}
				else if (type == typeof (string))
				{
					field.SetValue (component, "");
				}
				else if (type.IsDefined (typeof (SerializableAttribute), false))
				{
					field.SetValue (component, Activator.CreateInstance (type));
				}
			}
			return Attach (component, true);
		}

		internal T Attach<T> (T component, bool awake) where T : Component
		{
			component.gameObject = this;
			components.Add (component);
			if (awake)
			{
				Awake (component);
			}
			return component;
		}

		internal void Awake (Component component)
		{
			if (inScene && activeSelf)
			{
				Engine.Send (component, "Awake");
			}
		}

		public T GetComponent<T> ()
		{
			return components.OfType<T> ().FirstOrDefault ();
		}

		public void SendMessage (string methodName, object value)
		{
			foreach (var component in components.ToList ())
			{
				Engine.Send (component, methodName, value);
			}
		}
	}

	public class Component : Object
	{
		public GameObject gameObject { get; internal set; }

		public Transform transform => gameObject.transform;

		public T GetComponent<T> ()
		{
			return gameObject.GetComponent<T> ();
		}
	}

	public class Behaviour : Component
	{
	}

	public class MonoBehaviour : Behaviour
	{
		internal bool started;
	}

	/// <summary>
	/// Position follows the parent; rotation does not.
	/// </summary>
	public class Transform : Component
	{
		/// <summary>
		/// This is a plain field here, so setting it keeps localPosition, whereas Unity's parent
		/// setter keeps the world position.
		/// </summary>
		public Transform parent;
		public Vector3 localPosition;
		public Quaternion rotation = Quaternion.identity;

		public Vector3 position
		{
			get => parent == null ? localPosition : parent.position + localPosition;
			set => localPosition = parent == null ? value : value - parent.position;
		}
	}
}
