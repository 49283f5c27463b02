// Stand-in for Unity 4's GUI: GUITexture and GUIText placed at their transform's viewport position,
// GUILayer.HitTest, immediate-mode GUI.Button clicked by the host, the screen and blank textures.
using System.Collections.Generic;

namespace UnityEngine
{
	public static class Screen
	{
		public static int width = 1024;
		public static int height = 768;
	}

	public class Texture : Object
	{
		public Texture() { }
		public Texture(string name) { this.name = name; }
	}

	public class Texture2D : Texture
	{
		public Texture2D() { }
		public Texture2D(string name) : base(name) { }
	}

	public abstract class GUIElement : Behaviour
	{
		// The element's rectangle on the screen, in pixels from the bottom left.
		public abstract Rect GetScreenRect();
	}

	public sealed class GUITexture : GUIElement
	{
		public Texture texture;
		public Rect pixelInset = new Rect(-32f, -32f, 64f, 64f);

		public override Rect GetScreenRect()
		{
			Vector3 p = transform.position;
			return new Rect(p.x * Screen.width + pixelInset.x, p.y * Screen.height + pixelInset.y, pixelInset.width, pixelInset.height);
		}
	}

	public sealed class GUIText : GUIElement
	{
		public string text = "";
		public int fontSize;
		public Vector2 pixelOffset;

		public override Rect GetScreenRect()
		{
			Vector3 p = transform.position;
			float size = fontSize > 0 ? fontSize : 16;
			float w = System.Math.Max(text.Length, 4) * size * 0.6f, h = size * 1.2f;
			return new Rect(p.x * Screen.width + pixelOffset.x, p.y * Screen.height + pixelOffset.y - h, w, h);
		}
	}

	public sealed class GUILayer : Behaviour
	{
		// The active element under the point nearest the front (highest z; the newest on a tie).
		public GUIElement HitTest(Vector3 point)
		{
			GUIElement best = null;
			foreach (GUIElement e in Elements())
				if (e.GetScreenRect().Contains(point) && (best == null || e.transform.position.z >= best.transform.position.z))
					best = e;
			return best;
		}

		public static List<GUIElement> Elements()
		{
			List<GUIElement> found = new List<GUIElement>();
			foreach (GameObject go in Engine.Objects())
				if (go.activeInHierarchy)
					foreach (Component c in go.components)
						if (c is GUIElement e && e.enabled) found.Add(e);
			return found;
		}
	}

	public static class GUI
	{
		static string clicked, pending;
		public static readonly List<string> Labels = new List<string>();
		static readonly List<string> drawing = new List<string>();

		// The host clicks an OnGUI button by its label; it answers true in the next frame's OnGUI.
		public static void Click(string label) { pending = label; }

		internal static void BeginFrame()
		{
			clicked = pending;
			pending = null;
			drawing.Clear();
		}

		internal static void EndFrame()
		{
			Labels.Clear();
			Labels.AddRange(drawing);
		}

		public static bool Button(Rect position, string text)
		{
			drawing.Add(text);
			return text == clicked;
		}
	}
}
