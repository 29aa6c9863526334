// Stand-in for the Unity engine (not Unity's code): touches, mouse, keys and tilt, fed by the host's queued gestures one frame at a time.
using System.Collections.Generic;

namespace UnityEngine
{
	public enum TouchPhase
	{
		Began,
		Moved,
		Stationary,
		Ended,
		Canceled
	}

	public enum KeyCode
	{
		None,
		Escape,
		Space,
		Return,
		UpArrow,
		DownArrow,
		RightArrow,
		LeftArrow,
		Menu,
		Mouse0
	}

	public struct Touch
	{
		public Vector2 position;
		public Vector2 deltaPosition;
		public TouchPhase phase;
	}

	/// <summary>
	/// Positions are screen pixels from the bottom left. The host's gestures (top-left points) are queued
	/// and played one frame per NextFrame, one gesture after the other.
	/// </summary>
	public static class Input
	{
		private class Frame
		{
			public Touch[] touches = new Touch[0];
			public bool down;
			public bool held;
			public bool up;
			public KeyCode key;
			public Vector2? click;
		}

		private const int SwipeMoves = 4;
		private static readonly Queue<Frame> queue = new Queue<Frame>();
		private static Frame current = new Frame();
		private static Vector3 mouse;
		private static Vector3 tilt;

		public static int touchCount { get { return current.touches.Length; } }
		public static Vector3 mousePosition { get { return mouse; } }
		public static Vector3 acceleration { get { return tilt; } }

		public static Touch GetTouch(int index)
		{
			return current.touches[index];
		}

		public static bool GetMouseButton(int button)
		{
			return button == 0 && current.held;
		}

		public static bool GetMouseButtonDown(int button)
		{
			return button == 0 && current.down;
		}

		public static bool GetMouseButtonUp(int button)
		{
			return button == 0 && current.up;
		}

		public static bool GetKey(KeyCode key)
		{
			return key != KeyCode.None && current.key == key;
		}

		public static bool GetKeyDown(KeyCode key)
		{
			return GetKey(key);
		}

		/// <summary>The GUI click of this frame (top-left origin): the release of a tap.</summary>
		internal static Vector2? CurrentClick
		{
			get { return current.click; }
		}

		/// <summary>Host: a touch Began at the point, Ended there the next frame with a GUI click.</summary>
		internal static void HostTap(Vector2 topLeft)
		{
			Vector2 p = FromTopLeft(topLeft);
			queue.Enqueue(new Frame { touches = new[] { NewTouch(TouchPhase.Began, p, Vector2.zero) }, down = true, held = true });
			queue.Enqueue(new Frame { touches = new[] { NewTouch(TouchPhase.Ended, p, Vector2.zero) }, up = true, click = topLeft });
		}

		/// <summary>Host: Began at from, four even Moved steps, Ended at to.</summary>
		internal static void HostSwipe(Vector2 fromTopLeft, Vector2 toTopLeft)
		{
			Vector2 from = FromTopLeft(fromTopLeft);
			Vector2 step = (FromTopLeft(toTopLeft) - from) / SwipeMoves;
			queue.Enqueue(new Frame { touches = new[] { NewTouch(TouchPhase.Began, from, Vector2.zero) }, down = true, held = true });
			for (int i = 1; i <= SwipeMoves; i++)
			{
				queue.Enqueue(new Frame { touches = new[] { NewTouch(TouchPhase.Moved, from + step * i, step) }, held = true });
			}
			queue.Enqueue(new Frame { touches = new[] { NewTouch(TouchPhase.Ended, FromTopLeft(toTopLeft), Vector2.zero) }, up = true });
		}

		/// <summary>Host: the key is down (GetKey and GetKeyDown) for one frame.</summary>
		internal static void HostKey(KeyCode key)
		{
			queue.Enqueue(new Frame { key = key });
		}

		/// <summary>Host: the sideways tilt, kept until changed.</summary>
		internal static void HostTilt(float x)
		{
			tilt = new Vector3(x, 0, 0);
		}

		/// <summary>Host: at the start of each frame, plays the next queued step (or nothing).</summary>
		internal static void NextFrame()
		{
			current = queue.Count > 0 ? queue.Dequeue() : new Frame();
			if (current.touches.Length > 0)
			{
				mouse = current.touches[0].position;
			}
		}

		internal static void Reset()
		{
			queue.Clear();
			current = new Frame();
			mouse = Vector3.zero;
			tilt = Vector3.zero;
		}

		private static Vector2 FromTopLeft(Vector2 p)
		{
			return new Vector2(p.x, Screen.height - p.y);
		}

		private static Touch NewTouch(TouchPhase phase, Vector2 position, Vector2 delta)
		{
			return new Touch { phase = phase, position = position, deltaPosition = delta };
		}
	}
}
