// A plain stand-in for the Unity engine, not Unity itself: the input of a frame, as the host gives it, and the
// immediate-mode GUI, which records what it draws in Engine.drawn instead of drawing it.
namespace UnityEngine
{
	public enum KeyCode { None, Tab, C, Escape }

	public enum ScaleMode { ScaleAndCrop, ScaleToFit }

	public static class Input
	{
		// Pixels from the bottom-left corner of the screen.
		public static Vector3 mousePosition;
		internal static KeyCode key;
		internal static int button;
		internal static string typed;

		// The host presses and releases a key within one frame.
		public static bool GetKeyDown(KeyCode code)
		{
			return code == key;
		}

		public static bool GetKeyUp(KeyCode code)
		{
			return code == key;
		}

		public static bool GetMouseButtonDown(int which)
		{
			return which == button;
		}
	}

	public static class Screen
	{
		public static int width = 1024;
		public static int height = 768;
	}

	public class Texture : Object
	{
	}

	public class Font : Object
	{
	}

	public class GUIStyleState
	{
		public Color textColor;
	}

	public class GUIStyle
	{
		public GUIStyleState normal = new GUIStyleState();
		public int fontSize;
	}

	public class GUISkin : Object
	{
		public Font font;
		public GUIStyle label = new GUIStyle();
	}

	// Rects count from the top-left corner.
	public static class GUI
	{
		public static GUISkin skin;
		internal static Rect focus;

		public static void Box(Rect position, string text)
		{
			Draw("box \"" + text + "\"", position);
		}

		public static void DrawTexture(Rect position, Texture image, ScaleMode scaleMode, bool alphaBlend, float imageAspect)
		{
			Draw("texture " + image.name, position);
		}

		public static void Label(Rect position, string text)
		{
			Draw("label \"" + text + "\"", position);
		}

		// True in the frame whose left click falls inside it.
		public static bool Button(Rect position, string text)
		{
			Draw("button \"" + text + "\"", position);
			return Clicked(position);
		}

		// A click gives it the keyboard; what is typed then replaces its text.
		public static string TextField(Rect position, string text)
		{
			if (Clicked(position))
				focus = position;
			if (focus.Equals(position) && Input.typed != null)
				text = Input.typed;
			Draw("field \"" + text + "\"", position);
			return text;
		}

		static bool Clicked(Rect position)
		{
			return Input.GetMouseButtonDown(0) && position.Contains(Input.mousePosition.x, Screen.height - Input.mousePosition.y);
		}

		static void Draw(string what, Rect position)
		{
			Engine.drawn.Add(what + " [" + position.x + "," + position.y + " " + position.width + "x" + position.height + "]");
		}
	}
}
