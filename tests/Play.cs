// Test helper: runs the example (the game on the engine stand-in, with the example's scene) as a
// fresh app in its own folder, or loads the level in this process for the rules' tests.
using System;
using System.Diagnostics;
using System.IO;
using System.Reflection;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

public static class Play
{
	// The commands that bring a fresh profile from the loader into a ride past the tutorial.
	public static readonly string[] Ride = { "wait 12", "tap 240 400", "wait 10", "tap 240 400" };

	// What a run printed, and the profile it left in its folder.
	public class Run
	{
		public string Output;
		public string Folder;

		// A saved value ("KEY<TAB>type<TAB>value" lines), or null.
		public string Saved(string key)
		{
			foreach (string line in File.ReadAllLines(Path.Combine(Folder, "playerprefs.txt")))
			{
				string[] parts = line.Split('\t');
				if (parts[0] == key)
				{
					return parts[2];
				}
			}
			return null;
		}
	}

	// A new app start in a new folder (its profile file lies there); profile lines are "KEY<TAB>int<TAB>value".
	public static Run Example(string[] profile, params string[] commands)
	{
		return Example("", profile, commands);
	}

	// The same on a phone whose screen is that size ("720x1280").
	public static Run OnScreen(string size, params string[] commands)
	{
		return Example("--screen " + size + " ", null, commands);
	}

	static Run Example(string options, string[] profile, string[] commands)
	{
		string folder = Path.Combine(Path.GetTempPath(), "game-tests-" + Guid.NewGuid().ToString("N"));
		Directory.CreateDirectory(folder);
		if (profile != null)
		{
			File.WriteAllLines(Path.Combine(folder, "playerprefs.txt"), profile);
		}
		File.WriteAllLines(Path.Combine(folder, "commands.txt"), commands);
		ProcessStartInfo start = new ProcessStartInfo("dotnet", "\"" + Path.Combine(AppContext.BaseDirectory, "Example.dll") + "\" " + options + "commands.txt");
		start.WorkingDirectory = folder;
		start.RedirectStandardOutput = true;
		using (Process p = Process.Start(start))
		{
			string output = p.StandardOutput.ReadToEnd();
			p.WaitForExit();
			Assert.DoesNotContain("[exception]", output);
			return new Run { Output = output, Folder = folder };
		}
	}

	public static Run Example(params string[] commands)
	{
		return Example(null, commands);
	}

	// The level in this process, on its own profile file, as after a reload to the menu: the statics carry over
	// but the event tables are cleared and the menu is the screen to open (MainMenu.reloadLevel's part).
	public static void Level()
	{
		GameEvents.ResetEvents();
		CameraEvents.ResetEvents();
		CharacterAnimationEvents.ResetEvents();
		typeof(MainMenu).GetField("CHOICE", BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, 0);
		EngineHost.Reset();
		OwnProfile();
		Scene.Register();
		EngineHost.Start(0);
	}

	// Points the saved profile at a new file of this test's own.
	public static void OwnProfile()
	{
		EngineHost.PrefsPath = Path.Combine(Path.GetTempPath(), "game-tests-" + Guid.NewGuid().ToString("N") + ".txt");
	}

	public static void Wait(float seconds)
	{
		EngineHost.Run(seconds);
	}

	public static void Tap(float x, float y)
	{
		EngineHost.Tap(x, y);
		for (int i = 0; i < 3; i++)
		{
			EngineHost.Step();
		}
	}

	// Frames until done, for at most the given seconds; whether it came.
	public static bool Until(Func<bool> done, float seconds)
	{
		for (float t = 0f; t < seconds; t += EngineHost.FrameLength)
		{
			if (done())
			{
				return true;
			}
			EngineHost.Step();
		}
		return done();
	}

	public static bool Shows(string styleOrText)
	{
		foreach (ScreenItem item in EngineHost.Screen)
		{
			if (item.Style == styleOrText || item.Text == styleOrText || item.Texture == styleOrText)
			{
				return true;
			}
		}
		return false;
	}
}
