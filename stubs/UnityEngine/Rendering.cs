// A stand-in for Unity's engine, not Unity: no renderer and no pixels. Textures, shaders, materials,
// Blit (which records on the destination what was drawn into it), Resources, the camera's image
// effects, UI text, and the attributes that the scripts use.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	public class Texture : Object
	{
	}

	public class Texture2D : Texture
	{
	}

	public class RenderTexture : Texture
	{
		public Texture drawnFrom;
		public Material drawnWith;
	}

	public class Shader : Object
	{
		public static Shader Find (string name)
		{
			var declared = Directory.GetFiles (AppContext.BaseDirectory, "*.shader", SearchOption.AllDirectories)
				.Any (file => File.ReadLines (file).First ().Trim () == "Shader \"" + name + "\"");
			return declared ? new Shader { name = name } : null;
		}
	}

	public class Material : Object
	{
		public Shader shader;
		Dictionary<string, object> properties = new Dictionary<string, object> ();

		public Material (Shader shader)
		{
			this.shader = shader;
		}

		public void SetVector (string name, Vector4 value) => properties[name] = value;
		public Vector4 GetVector (string name) => properties.GetValueOrDefault (name) is Vector4 value ? value : default;
		public void SetTexture (string name, Texture value) => properties[name] = value;
		public Texture GetTexture (string name) => properties.GetValueOrDefault (name) as Texture;
	}

	public static class Graphics
	{
		public static void Blit (Texture source, RenderTexture dest, Material mat = null)
		{
			dest.drawnFrom = source;
			dest.drawnWith = mat;
		}
	}

	public static class Resources
	{
		public static T Load<T> (string path) where T : Object, new ()
		{
			foreach (var folder in Directory.GetDirectories (AppContext.BaseDirectory, "Resources", SearchOption.AllDirectories))
			{
				var directory = Path.GetDirectoryName (Path.Combine (folder, path));
				if (Directory.Exists (directory) && Directory.GetFiles (directory, Path.GetFileName (path) + ".*").Length > 0)
				{
					return new T { name = Path.GetFileName (path) };
				}
			}
			return null;
		}
	}

	/// <summary>
	/// At the end of each frame its object's effects each get OnRenderImage, in order, the image of
	/// one the source of the next; the last draws into targetTexture when it is set.
	/// </summary>
	public class Camera : Behaviour
	{
		public RenderTexture targetTexture;

		internal void Render ()
		{
			var image = new RenderTexture ();
			var effects = gameObject.components.Where (c => c.GetType ().GetMethod ("OnRenderImage", BindingFlags.NonPublic | BindingFlags.Public | BindingFlags.Instance) != null).ToList ();
			foreach (var effect in effects)
			{
				var destination = effect == effects.Last () && targetTexture != null ? targetTexture : new RenderTexture ();
				Engine.Send (effect, "OnRenderImage", image, destination);
				image = destination;
			}
		}
	}

	public class ExecuteInEditMode : Attribute;
	public class AddComponentMenu (string menuName) : Attribute;
	public class HelpURLAttribute (string url) : Attribute;
	public class MinAttribute (float min) : Attribute;
	public class RangeAttribute (float min, float max) : Attribute;
	public class TooltipAttribute (string tooltip) : Attribute;
}

namespace UnityEngine.UI
{
	public class Text : MonoBehaviour
	{
		public string text = "";
	}
}

namespace UnityEngine.Rendering
{
	public enum ShadowCastingMode
	{
		Off,
		On
	}
}
