// Stand-in for the Unity engine: immediate mode GUI that records what it draws in a frame; blank art.
using System.Collections.Generic;

namespace UnityEngine {

	public class Texture : Object { }

	public class GUIStyle {
		public string name;
	}

	public class GUISkin : Object {
		public GUIStyle window = new GUIStyle { name = "window" };
		public GUIStyle label = new GUIStyle { name = "label" };
		public GUIStyle button = new GUIStyle { name = "button" };
	}

	public static class GUI {
		public delegate void WindowFunction(int id);

		public static Color color;
		// what was drawn this frame: kind, style or texture, text and rect on the screen
		public static List<string> drawn = new List<string>();
		static Vector2 origin;

		static Rect Draw(string kind, string name, string text, Rect r) {
			r = new Rect(r.x + origin.x, r.y + origin.y, r.width, r.height);
			drawn.Add(string.Format("{0} {1} \"{2}\" {3:0.#} {4:0.#} {5:0.#} {6:0.#}", kind, name, text, r.x, r.y, r.width, r.height));
			return r;
		}

		// true in the frame whose left click falls inside it
		public static bool Button(Rect position, string text, GUIStyle style) {
			Rect r = Draw("button", style.name, text, position);
			return Input.GetMouseButtonUp(0) && r.Contains(new Vector2(Input.mousePosition.x, Screen.height - Input.mousePosition.y));
		}

		public static void Label(Rect position, string text, GUIStyle style) { Draw("label", style.name, text, position); }

		public static void DrawTexture(Rect position, Texture image) { Draw("texture", image.name, "", position); }

		// the window's controls are placed relative to it
		public static Rect Window(int id, Rect clientRect, WindowFunction func, string text, GUIStyle style) {
			Draw("window", style.name, text, clientRect);
			Vector2 outer = origin;
			origin = new Vector2(clientRect.x, clientRect.y);
			// The window function runs at once here, while Unity queues windows and draws them
			// after the rest of OnGUI.
			func(id);
			origin = outer;
			return clientRect;
		}
	}
}
