// The example's console: builds the level (Scene), loads it and plays commands read one a line from the file
// named on the command line or from standard input. The game's own output is printed as it happens.
using System;
using System.Globalization;
using System.IO;
using UnityEngine;

public static class Program
{
	public static void Main(string[] args)
	{
		// The phone's screen in pixels, 480 x 800 unless "--screen WxH" comes first.
		if (args.Length > 1 && args[0] == "--screen")
		{
			string[] size = args[1].Split('x');
			Screen.SetResolution(int.Parse(size[0]), int.Parse(size[1]), true);
			args = args[2..];
		}
		Scene.Register();
		EngineHost.Start(0);
		TextReader input = args.Length > 0 ? File.OpenText(args[0]) : Console.In;
		string line;
		while (!EngineHost.QuitRequested && (line = input.ReadLine()) != null)
		{
			line = line.Trim();
			if (line.Length == 0 || line.StartsWith("#"))
			{
				continue;
			}
			Console.WriteLine("> " + line);
			int space = line.IndexOf(' ');
			try
			{
				Do(space < 0 ? line : line.Substring(0, space), space < 0 ? "" : line.Substring(space + 1).Trim());
			}
			catch (Exception e) when (e is FormatException || e is ArgumentException || e is IndexOutOfRangeException)
			{
				Console.WriteLine("bad command: " + line);
			}
		}
	}

	static void Do(string command, string rest)
	{
		string[] words = rest.Split(new[] { ' ' }, StringSplitOptions.RemoveEmptyEntries);
		switch (command)
		{
			case "wait":
				EngineHost.Run(Number(words[0]));
				break;
			case "tap":
				EngineHost.Tap(Number(words[0]), Number(words[1]));
				Frames(3);
				break;
			case "swipe":
				Swipe(words[0]);
				Frames(7);
				break;
			case "key":
				EngineHost.Key((KeyCode)Enum.Parse(typeof(KeyCode), words[0], true));
				Frames(2);
				break;
			case "tilt":
				EngineHost.Tilt(Number(words[0]));
				break;
			case "network":
				AndroidJavaObject.Answers["isNetworkConnected"] = words[0] == "on";
				break;
			case "send":
				Send(rest.Split(new[] { ' ' }, 3, StringSplitOptions.RemoveEmptyEntries));
				break;
			case "screen":
				foreach (ScreenItem item in EngineHost.Screen)
				{
					Console.WriteLine(item);
				}
				foreach (TextMesh text in UnityEngine.Object.FindObjectsOfType(typeof(TextMesh)))
				{
					Console.WriteLine("text " + text.name + ": " + text.text);
				}
				break;
			case "find":
				GameObject found = EngineHost.FindAny(rest);
				if (found == null)
				{
					Console.WriteLine("not found");
				}
				else
				{
					Vector3 p = found.transform.position;
					Console.WriteLine(string.Format(CultureInfo.InvariantCulture, "{0} at ({1:0.00}, {2:0.00}, {3:0.00}) {4}", rest, p.x, p.y, p.z, found.activeInHierarchy ? "active" : "inactive"));
				}
				break;
			default:
				Console.WriteLine("unknown command: " + command);
				break;
		}
	}

	// A drag across the middle of the screen (top-left origin), 150 pixels on the 480 x 800 design and scaled as it is.
	static void Swipe(string direction)
	{
		float w = Screen.width / 480f, h = Screen.height / 800f;
		switch (direction)
		{
			case "left": EngineHost.Swipe(315 * w, 400 * h, 165 * w, 400 * h); break;
			case "right": EngineHost.Swipe(165 * w, 400 * h, 315 * w, 400 * h); break;
			case "up": EngineHost.Swipe(240 * w, 475 * h, 240 * w, 325 * h); break;
			case "down": EngineHost.Swipe(240 * w, 325 * h, 240 * w, 475 * h); break;
			default: throw new ArgumentException(direction);
		}
	}

	// A message from the phone's Java side, which always carries a text. Purchases are answered only by the
	// billing service, and here it answers unpaid.
	static void Send(string[] words)
	{
		string method = words[1];
		if (method == "CoinsPurchased" || method == "KeysPurchased" || method == "OnDoubleCoinsPurchased")
		{
			Console.WriteLine("refused: " + method + " comes only from the billing service, which answers unpaid here");
			return;
		}
		GameObject target = GameObject.Find(words[0]);
		if (target == null)
		{
			Console.WriteLine("not found: " + words[0]);
			return;
		}
		target.SendMessage(method, words.Length > 2 ? words[2] : "");
	}

	static void Frames(int count)
	{
		for (int i = 0; i < count; i++)
		{
			EngineHost.Step();
		}
	}

	static float Number(string text)
	{
		return float.Parse(text, CultureInfo.InvariantCulture);
	}
}
