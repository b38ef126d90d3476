namespace Colorful
{
	public static class Vintage
	{
		/// <summary>
		/// Each name but None has its lookup texture at Resources/InstagramFast/<Name>.
		/// </summary>
		public enum InstragramFilter
		{
			None,
			Amaro,
			Hudson,
			Valencia
		}
	}
}
