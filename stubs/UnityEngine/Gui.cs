// Stand-in for the Unity engine (not Unity's code): immediate-mode GUI that records what it would draw and lets a host tap press buttons; styles, skins, textures, fonts.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public class Texture : Object
	{
		public int width { get; set; }
		public int height { get; set; }
	}

	public class Texture2D : Texture
	{
		public Texture2D(int width, int height)
		{
			this.width = width;
			this.height = height;
		}
	}

	public class Font : Object
	{
		public Font()
		{
		}

		public Font(string name)
		{
			this.name = name;
		}
	}

	public class GUIStyle
	{
		private static readonly GUIStyle noneStyle = new GUIStyle { name = "none" };

		public string name { get; set; }
		public Font font { get; set; }

		public static GUIStyle none { get { return noneStyle; } }

		/// <summary>The current skin's style of that name, else a bare style that keeps the name.</summary>
		public static implicit operator GUIStyle(string styleName)
		{
			return GUI.skin.FindStyle(styleName) ?? new GUIStyle { name = styleName };
		}
	}

	public class GUISkin : Object
	{
		public GUIStyle[] customStyles = new GUIStyle[0];

		/// <summary>The custom style of that name (case ignored), or null.</summary>
		public GUIStyle FindStyle(string styleName)
		{
			foreach (GUIStyle style in customStyles)
			{
				if (style != null && string.Equals(style.name, styleName, StringComparison.OrdinalIgnoreCase))
				{
					return style;
				}
			}
			return null;
		}
	}

	/// <summary>One thing the last GUI pass drew: Kind is "label", "box", "button" or "texture"; Rect is in screen pixels, top-left origin.</summary>
	public class ScreenItem
	{
		public string Kind;
		public Rect Rect;
		public string Text;
		public string Style;
		public string Texture;

		public override string ToString()
		{
			string line = Kind;
			if (!string.IsNullOrEmpty(Style))
			{
				line += " " + Style;
			}
			if (!string.IsNullOrEmpty(Text))
			{
				line += " \"" + Text + "\"";
			}
			if (!string.IsNullOrEmpty(Texture))
			{
				line += " image=" + Texture;
			}
			return line + " at " + Rect;
		}
	}

	public static class GUI
	{
		private struct Area
		{
			public Vector2 offset;
			public Rect clip;
		}

		private static readonly Area screenArea = new Area { clip = new Rect(-1e6f, -1e6f, 2e6f, 2e6f) };
		private static readonly List<Area> areas = new List<Area>();
		private static GUISkin defaultSkin;
		private static GUISkin currentSkin;
		private static Vector2? click;

		/// <summary>What the last pass drew, in call order.</summary>
		internal static List<ScreenItem> Drawn = new List<ScreenItem>();

		public static bool enabled { get; set; } = true;
		public static Matrix4x4 matrix { get; set; } = Matrix4x4.identity;

		public static GUISkin skin
		{
			get
			{
				if (currentSkin == null)
				{
					currentSkin = DefaultSkin();
				}
				return currentSkin;
			}
			set
			{
				currentSkin = value;
			}
		}

		/// <summary>Host: before the frame's OnGUI calls. Clears the record and takes this frame's click from Input.</summary>
		internal static void BeginPass()
		{
			Drawn = new List<ScreenItem>();
			click = Input.CurrentClick;
		}

		/// <summary>Host: before each script's OnGUI, the state starts afresh.</summary>
		internal static void BeginScript()
		{
			areas.Clear();
			enabled = true;
			matrix = Matrix4x4.identity;
			currentSkin = null;
		}

		/// <summary>Host: after the frame's OnGUI calls; an unused click is dropped.</summary>
		internal static void EndPass()
		{
			areas.Clear();
			click = null;
		}

		public static void Label(Rect position, string text, GUIStyle style)
		{
			Draw("label", position, text, style, null);
		}

		public static void Box(Rect position, string text, GUIStyle style)
		{
			Draw("box", position, text, style, null);
		}

		public static void Box(Rect position, Texture image, GUIStyle style)
		{
			Draw("box", position, null, style, image);
		}

		public static bool Button(Rect position, string text, GUIStyle style)
		{
			return Draw("button", position, text, style, null);
		}

		public static void DrawTexture(Rect position, Texture image)
		{
			Draw("texture", position, null, null, image);
		}

		public static void BeginGroup(Rect position)
		{
			Push(position, Vector2.zero);
		}

		public static void BeginGroup(Rect position, string text)
		{
			Push(position, Vector2.zero);
		}

		public static void EndGroup()
		{
			Pop();
		}

		/// <summary>Clips to position and shifts its content by the scroll; the scroll is kept inside the content.</summary>
		public static Vector2 BeginScrollView(Rect position, Vector2 scrollPosition, Rect viewRect)
		{
			scrollPosition.x = Mathf.Clamp(scrollPosition.x, 0, Mathf.Max(0, viewRect.width - position.width));
			scrollPosition.y = Mathf.Clamp(scrollPosition.y, 0, Mathf.Max(0, viewRect.height - position.height));
			Push(position, new Vector2(scrollPosition.x + viewRect.x, scrollPosition.y + viewRect.y));
			return scrollPosition;
		}

		public static void EndScrollView()
		{
			Pop();
		}

		/// <summary>The offset of the current group or scroll view, in unrotated screen pixels.</summary>
		internal static Vector2 Offset
		{
			get { return Current.offset; }
		}

		private static Area Current
		{
			get { return areas.Count > 0 ? areas[areas.Count - 1] : screenArea; }
		}

		private static GUISkin DefaultSkin()
		{
			if (defaultSkin == null)
			{
				defaultSkin = new GUISkin();
			}
			return defaultSkin;
		}

		private static void Push(Rect position, Vector2 scroll)
		{
			Area outer = Current;
			Rect r = new Rect(position.x + outer.offset.x, position.y + outer.offset.y, position.width, position.height);
			areas.Add(new Area { offset = new Vector2(r.x - scroll.x, r.y - scroll.y), clip = Intersect(r, outer.clip) });
		}

		private static void Pop()
		{
			if (areas.Count > 0)
			{
				areas.RemoveAt(areas.Count - 1);
			}
		}

		private static Rect Intersect(Rect a, Rect b)
		{
			float x = Mathf.Max(a.x, b.x);
			float y = Mathf.Max(a.y, b.y);
			return new Rect(x, y, Mathf.Min(a.xMax, b.xMax) - x, Mathf.Min(a.yMax, b.yMax) - y);
		}

		/// <summary>Records the visible part of the rect; a button answers true when it takes this pass's click.</summary>
		private static bool Draw(string kind, Rect position, string text, GUIStyle style, Texture image)
		{
			Area area = Current;
			Rect visible = Intersect(new Rect(position.x + area.offset.x, position.y + area.offset.y, position.width, position.height), area.clip);
			if (visible.width <= 0 || visible.height <= 0)
			{
				return false;
			}
			Drawn.Add(new ScreenItem { Kind = kind, Rect = ToScreen(visible), Text = text, Style = style == null ? null : style.name, Texture = image == null ? null : image.name });
			if (kind != "button" || !enabled || click == null || !visible.Contains(FromScreen(click.Value)))
			{
				return false;
			}
			click = null;
			return true;
		}

		private static Rect ToScreen(Rect r)
		{
			float minX = float.MaxValue, minY = float.MaxValue, maxX = float.MinValue, maxY = float.MinValue;
			for (int i = 0; i < 4; i++)
			{
				Vector3 p = matrix.MultiplyPoint(new Vector3(i % 2 == 0 ? r.x : r.xMax, i < 2 ? r.y : r.yMax, 0));
				minX = Mathf.Min(minX, p.x);
				minY = Mathf.Min(minY, p.y);
				maxX = Mathf.Max(maxX, p.x);
				maxY = Mathf.Max(maxY, p.y);
			}
			return new Rect(minX, minY, maxX - minX, maxY - minY);
		}

		/// <summary>Undoes GUI.matrix (a flat 2D transform) for a screen point.</summary>
		private static Vector2 FromScreen(Vector2 p)
		{
			Matrix4x4 m = matrix;
			float det = m.m00 * m.m11 - m.m01 * m.m10;
			float x = p.x - m.m03;
			float y = p.y - m.m13;
			return new Vector2((m.m11 * x - m.m01 * y) / det, (m.m00 * y - m.m10 * x) / det);
		}
	}

	public static class GUIUtility
	{
		/// <summary>Turns what is drawn next by angle degrees (clockwise on screen) around pivot.</summary>
		public static void RotateAroundPivot(float angle, Vector2 pivotPoint)
		{
			Vector3 p = GUI.matrix.MultiplyPoint(pivotPoint + GUI.Offset);
			GUI.matrix = Matrix4x4.TRS(p, Quaternion.Euler(0, 0, angle), Vector3.one) * Matrix4x4.TRS(-p, Quaternion.identity, Vector3.one) * GUI.matrix;
		}
	}
}
