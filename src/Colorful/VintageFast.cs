/*
 * Picks a 3D lookup texture for the lookup filter from the chosen filter value. It loads the
 * texture only when the selection changes, then lets the base class render.
 */
using UnityEngine;
using UnityEngine.Rendering;

namespace Colorful
{
	[ExecuteInEditMode]
	[AddComponentMenu ("Colorful FX/Color Correction/Vintage")]
	[HelpURL ("http://colorful-docs.example/colorful/doc/color-correction/vintage-fast.html")]
	public class VintageFast : LookupFilter3D
	{
		public Vintage.InstragramFilter Filter;
	
		protected Vintage.InstragramFilter m_CurrentFilter;
	
		protected override void OnRenderImage (RenderTexture source, RenderTexture destination)
		{
			// m_CurrentFilter caches the last applied choice, so Resources.Load runs once per
			// change instead of every frame.
			if (this.Filter != this.m_CurrentFilter)
			{
				this.m_CurrentFilter = this.Filter;
			
				switch (this.Filter)
				{
				case Vintage.InstragramFilter.None:
					this.LookupTexture = null;
					break;
				default:
					// The path is built from the enum member's name, so a filter named X loads
					// "InstagramFast/X".
					this.LookupTexture = Resources.Load<Texture2D> ("InstagramFast/" + this.Filter);
					break;
				}
			}
		
			base.OnRenderImage (source, destination);
		}
	}
}
