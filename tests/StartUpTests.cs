/*
 * Runs a first launch, printing the screen at 0.1, 6.1 and 12.1 seconds, then checks logo, loader,
 * menu and the saved starting keys and shields.
 */
using Xunit;

public class StartUpTests
{
	[Fact]
	public void FirstLaunchShowsLogoLoaderThenMenuAndSavesKeysAndShields()
	{
		Play.Run run = Play.Example("wait 0.1", "screen", "wait 6", "screen", "wait 6", "screen");
		// Index 0 holds output before the first screen command, so screens[1] is the first print.
		string[] screens = run.Output.Split("> screen");
		Assert.Contains("texture image=CompanyLogo", screens[1]);
		Assert.Contains("texture image=MainScreen", screens[2]);
		Assert.Contains("button HelpButton", screens[3]);
		Assert.Equal("5", run.Saved("KEYS"));
		Assert.Equal("10", run.Saved("SHIELD_COUNT"));
	}
}
