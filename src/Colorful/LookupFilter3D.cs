using UnityEngine;

namespace Colorful
{
	/// <summary>
	/// Maps each colour of the image through LookupTexture, a lookup table.
	/// </summary>
	public class LookupFilter3D : BaseEffect
	{
		public Texture2D LookupTexture;
	
		protected override void OnRenderImage (RenderTexture source, RenderTexture destination)
		{
			// Without a lookup table the image is copied unchanged.
			if (LookupTexture == null)
			{
				Graphics.Blit (source, destination);
				return;
			}
		
			Material.SetTexture ("_LookupTex", LookupTexture);
			Graphics.Blit (source, destination, Material);
		}
	
		protected override string GetShaderName ()
		{
			return "Hidden/Colorful/Lookup Filter";
		}
	}
}
