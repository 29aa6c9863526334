// Job 19 (part 002): PseudoRect_Potrait maps the 480 x 800 design values to the screen, and
// DisplayMetricsUtil's resolution type picks the menu's fonts (MainMenu.DecideFont).
using SetGUIResolutionAutomatically;
using UnityEngine;
using Xunit;

public class ScreenMappingTests
{
	// The menu drawn on the 480 x 800 screen: buttons at their design rects, fonts of the medium type.
	[Fact]
	public void MenuDrawsAtDesignRectsWithMediumFonts()
	{
		Play.Level();
		Play.Wait(12);
		ScreenItem help = EngineHost.Screen.Find(delegate(ScreenItem item) { return item.Style == "HelpButton"; });
		Assert.Equal(new Rect(10, 15, 93, 55), help.Rect);
		GUISkin skin = GameObject.Find("MenuItems").GetComponent<MainMenu>().customSkin;
		Assert.Equal("SmallFontMedium", skin.customStyles[0].font.name);
		Assert.Equal("LargeFontMedium", skin.FindStyle("MiddleAlignedWhite54").font.name);
	}

	// At the design size every design value maps to itself on both axes, through each of the calls.
	// PseudoRect reads the screen once per process, so other sizes cannot be reached here.
	[Fact]
	public void DesignSizeMapsOneToOne()
	{
		Assert.Equal(new Rect(40, 700, 400, 60), PseudoRect_Potrait.SetRect(new Rect(40, 700, 400, 60)));
		Assert.Equal(new Vector2(480, 800), PseudoRect_Potrait.SetPoint(new Vector2(480, 800)));
		Assert.Equal(470f, PseudoRect_Potrait.SetPointAtXAxis(470));
		Assert.Equal(790f, PseudoRect_Potrait.SetPointAtYAxis(790));
	}

	// The type follows the shorter side, smallest first, and the menu takes that type's fonts.
	[Fact]
	public void ResolutionTypePicksTheMenuFonts()
	{
		// PseudoRect's first use, if not made yet, is at 480 x 800, so the other tests keep that mapping.
		PseudoRect_Potrait.SetPointAtXAxis(0);
		try
		{
			Screen.SetResolution(240, 400, true);
			Assert.Equal(DisplayMetricsUtil.ResolutionType.Small, DisplayMetricsUtil.GetResolutionType());
			Screen.SetResolution(800, 480, true);
			Assert.Equal(DisplayMetricsUtil.ResolutionType.Medium, DisplayMetricsUtil.GetResolutionType());
			Screen.SetResolution(1080, 1920, true);
			Assert.Equal(DisplayMetricsUtil.ResolutionType.Large, DisplayMetricsUtil.GetResolutionType());
			Play.Level();
			GUISkin skin = GameObject.Find("MenuItems").GetComponent<MainMenu>().customSkin;
			Assert.Equal("SmallFontLarge", skin.customStyles[0].font.name);
			Assert.Equal("LargeFontLarge", skin.FindStyle("MiddleAlignedWhite54").font.name);
		}
		finally
		{
			Screen.SetResolution(480, 800, true);
		}
	}
}
