using UnityEngine;

namespace SetGUIResolutionAutomatically
{
	/// <summary>
	/// Sorts the screen by its shorter side into a resolution type, smallest first. MainMenu uses
	/// the type's number to pick one of its fonts, so it holds one font per type.
	/// </summary>
	public class DisplayMetricsUtil
	{
		public enum ResolutionType
		{
			Small,
			Medium,
			Large
		}

		/// <summary>
		/// Below 480 pixels is Small, below 720 Medium (the 480x800 design size), else Large.
		/// </summary>
		public static ResolutionType GetResolutionType()
		{
			float side = Screen.width < Screen.height ? Screen.width : Screen.height;
			if (side < 480)
				return ResolutionType.Small;
			if (side < 720)
				return ResolutionType.Medium;
			return ResolutionType.Large;
		}
	}
}
