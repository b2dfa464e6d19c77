// Stand-in for Unity's immediate-mode GUI and its assets (UnityEngine): each call is listed for the
// host's `look`, and a tap that the host gives for a frame goes to the first enabled button under it.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;

namespace UnityEngine
{
	public class GUIStyle
	{
		public string name { get; set; }
	}

	public class GUISkin : Object { }

	public class Texture : Object
	{
		public int width { get; internal set; }
		public int height { get; internal set; }
	}

	public static class Resources
	{
		// the PNG of that name in Assets/Resources, copied beside the program; null when there is none
		public static Object Load(string path, Type systemTypeInstance)
		{
			string file = Path.Combine(AppContext.BaseDirectory, "Resources", path + ".png");
			if (!File.Exists(file))
				return null;
			byte[] png = File.ReadAllBytes(file);
			return new Texture { name = path, width = BigEndian(png, 16), height = BigEndian(png, 20) };
		}

		static int BigEndian(byte[] b, int at)
		{
			return b[at] << 24 | b[at + 1] << 16 | b[at + 2] << 8 | b[at + 3];
		}
	}

	public static class GUI
	{
		internal static List<string> drawn = new List<string>();
		internal static Vector2? tap;
		public static Matrix4x4 matrix { get; set; }
		public static bool enabled { get; set; }
		public static GUISkin skin { get; set; }

		public static bool Button(Rect position, string text, GUIStyle style)
		{
			return Button(position, style, "");
		}

		public static bool Button(Rect position, Texture image, GUIStyle style)
		{
			return Button(position, style, " " + image.name);
		}

		static bool Button(Rect position, GUIStyle style, string content)
		{
			Draw("button " + style.name, position, content + (enabled ? "" : " disabled"));
			Vector3 a = matrix.MultiplyPoint3x4(new Vector3(position.x, position.y, 0));
			Vector3 b = matrix.MultiplyPoint3x4(new Vector3(position.x + position.width, position.y + position.height, 0));
			if (!enabled || tap == null || !new Rect(a.x, a.y, b.x - a.x, b.y - a.y).Contains(tap.Value))
				return false;
			tap = null;
			return true;
		}

		public static void Label(Rect position, string text, GUIStyle style)
		{
			Draw("label \"" + text + "\"", position, "");
		}

		public static void DrawTexture(Rect position, Texture image)
		{
			Draw("texture " + image.name, position, "");
		}

		public static void Box(Rect position, string text)
		{
			Draw("box", position, "");
		}

		static void Draw(string what, Rect position, string after)
		{
			drawn.Add(string.Format(CultureInfo.InvariantCulture, "{0} {1:0.##},{2:0.##}{3}", what, position.x, position.y, after));
		}
	}
}
