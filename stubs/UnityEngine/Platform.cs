// Stand-in for the Unity engine (not Unity's code): the screen size, the device type and the console log.
using System;

namespace UnityEngine
{
	/// <summary>480 x 800 pixels unless the host calls SetResolution (before the game first reads it).</summary>
	public static class Screen
	{
		public static int width { get; private set; } = 480;
		public static int height { get; private set; } = 800;

		public static void SetResolution(int width, int height, bool fullscreen)
		{
			Screen.width = width;
			Screen.height = height;
		}
	}

	public enum DeviceType
	{
		Unknown,
		Handheld,
		Console,
		Desktop
	}

	public static class SystemInfo
	{
		public static DeviceType deviceType { get { return DeviceType.Handheld; } }
	}

	/// <summary>Writes to the console; errors carry a prefix.</summary>
	public static class Debug
	{
		public static void Log(object message)
		{
			Console.Out.WriteLine(message);
		}

		public static void LogError(object message)
		{
			Console.Out.WriteLine("Error: " + message);
		}
	}
}
