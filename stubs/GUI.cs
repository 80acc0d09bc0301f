// Stand-in for the game engine's immediate-mode GUI: it draws nothing, but records each control of a frame in
// screen pixels (origin top left) so that a host can print the screen, and a button answers a click in it.
using System.Collections.Generic;

namespace UnityEngine
{
	public static class GUI
	{
		public record Control(string kind, Rect rect, string text, string image);

		public static readonly List<Control> drawn = new List<Control>();
		public static GUISkin skin;
		internal static float offsetX, offsetY, scaleX, scaleY, pivotX, pivotY;
		static readonly Stack<Vector2> groups = new Stack<Vector2>();

		public static void Box(Rect position, string text)
		{
			Draw("box", position, new GUIContent(text));
		}

		public static bool Button(Rect position, string text)
		{
			return Draw("button", position, new GUIContent(text));
		}

		public static bool Button(Rect position, Texture image)
		{
			return Draw("button", position, new GUIContent(null, image));
		}

		public static bool Button(Rect position, GUIContent content)
		{
			return Draw("button", position, content);
		}

		public static void Label(Rect position, GUIContent content)
		{
			Draw("label", position, content);
		}

		public static void BeginGroup(Rect position)
		{
			groups.Push(new Vector2(offsetX, offsetY));
			offsetX += position.x;
			offsetY += position.y;
		}

		public static void EndGroup()
		{
			Vector2 outer = groups.Pop();
			offsetX = outer.x;
			offsetY = outer.y;
		}

		internal static void Reset()
		{
			skin = null;
			offsetX = offsetY = pivotX = pivotY = 0;
			scaleX = scaleY = 1;
			groups.Clear();
		}

		static bool Draw(string kind, Rect r, GUIContent content)
		{
			Rect s = new Rect(pivotX + (offsetX + r.x - pivotX) * scaleX, pivotY + (offsetY + r.y - pivotY) * scaleY,
				r.width * scaleX, r.height * scaleY);
			drawn.Add(new Control(kind, s, content.text, content.image ? content.image.name : null));
			float x = Input.mousePosition.x, y = Screen.height - Input.mousePosition.y;
			// A button reports a click on the frame the mouse goes down inside it, unlike Unity,
			// whose GUI.Button returns true when the mouse is released over it.
			return kind == "button" && Input.GetMouseButtonDown(0)
				&& x >= s.x && x < s.x + s.width && y >= s.y && y < s.y + s.height;
		}
	}

	public static class GUIUtility
	{
		public static void ScaleAroundPivot(Vector2 scale, Vector2 pivotPoint)
		{
			GUI.scaleX *= scale.x;
			GUI.scaleY *= scale.y;
			GUI.pivotX = pivotPoint.x;
			GUI.pivotY = pivotPoint.y;
		}
	}
}
