/*
 * Applies the TV-vignette post-processing shader to the camera image, passing Size and Offset to
 * it as one vector. When Offset is at its upper bound of 1 the image is copied through unchanged.
 */
using System;
using UnityEngine;

namespace Colorful
{
	[ExecuteInEditMode]
	[AddComponentMenu ("Colorful FX/Camera Effects/TV Vignette")]
	[HelpURL ("http://colorful-docs.example/colorful/doc/camera-effects/tv-vignette.html")]
	public class TVVignette : BaseEffect
	{
		[Min (0f)]
		public float Size = 25f;
		[Range (0f, 1f)]
		public float Offset = 0.2f;
	
		protected override void OnRenderImage (RenderTexture source, RenderTexture destination)
		{
			// Offset is limited to 0..1, so this bypass happens only at exactly 1; the shader and
			// material are not used for that frame.
			if (Offset >= 1f)
			{
				Graphics.Blit (source, destination);
				return;
			}
		
			Material.SetVector ("_Params", new Vector2 (Size, Offset));
			Graphics.Blit (source, destination, Material);
		}
	
		protected override string GetShaderName ()
		{
			return "Hidden/Colorful/TV Vignette";
		}
	}
}
