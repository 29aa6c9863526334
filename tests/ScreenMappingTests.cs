// PseudoRect_Potrait maps the 480 x 800 design values to the screen, and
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

	// On a 720 x 1280 screen the design rects grow by 1.5 across and 1.6 down, and taps on the scaled rects
	// reach their buttons (the rider button in the bottom group, then Help); a swipe turns the rider tray.
	[Fact]
	public void DesignValuesScaleToAnotherScreen()
	{
		Play.Run run = Play.OnScreen("720x1280", "wait 12", "screen", "tap 420 1200", "wait 1", "swipe right", "wait 1",
			"screen", "tap 50 60", "wait 1", "screen");
		string[] screens = run.Output.Split("> screen");
		Assert.Contains("button HelpButton at (15, 24, 139.5 x 88)", screens[1]);
		Assert.Contains("button none at (330, 1152, 180 x 112)", screens[1]);
		Assert.Contains("box BG_Character", screens[2]);
		Assert.Contains("label MiddleAlignedYellow \"30000\"", screens[2]);
		Assert.Contains("button Menu at (11.3, 1129.6, 225 x 142.4)", screens[3]);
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
