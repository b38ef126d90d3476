using UnityEngine;

namespace Colorful
{
	/// <summary>
	/// A camera effect whose material is made once, from the shader that GetShaderName names.
	/// </summary>
	public abstract class BaseEffect : MonoBehaviour
	{
		protected Material m_Material;
	
		public Material Material
		{
			get
			{
				if (m_Material == null)
				{
					m_Material = new Material (Shader.Find (GetShaderName ()));
				}
			
				return m_Material;
			}
		}
	
		protected abstract void OnRenderImage (RenderTexture source, RenderTexture destination);
	
		protected abstract string GetShaderName ();
	}
}
