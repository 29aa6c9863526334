using UnityEngine;
using System.ComponentModel;

//Valid sizes for Tapjoy display ads. These are generally accepted IAB sizes (http://www.iab.net/media/file/GuidelinesSummaryCard.pdf)
public enum TapjoyDisplayAdSize {
	/// <summary>
	/// Each Description holds the width x height matching its member name.
	/// </summary>
	[Description("320x50")]	 SIZE_320X50, 
   	[Description("640x100")] SIZE_640X100,
   	[Description("768x90")]	 SIZE_768X90,
}
