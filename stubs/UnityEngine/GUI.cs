// A stand-in for the Unity engine: IMGUI (GUI, GUILayout, skins and styles); every call is recorded for the screen print.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public enum EventType { MouseDown = 0, MouseUp = 1, MouseMove = 2, MouseDrag = 3, KeyDown = 4, KeyUp = 5, ScrollWheel = 6, Repaint = 7, Layout = 8, Used = 12 }

	public class Event
	{
		public EventType type;
		/// <summary>
		/// Unity calls OnGUI several times a frame with different event types, such as Layout and
		/// Repaint. Here one shared Event always reports Repaint.
		/// </summary>
		static Event cur = new Event { type = EventType.Repaint };
		public static Event current { get { return cur; } }
	}

	public class RectOffset
	{
		public int left, right, top, bottom;
		public RectOffset(){}
	}

	public class GUIStyleState
	{
		public Texture2D background;
		public Color textColor = Color.black;
	}

	public class GUIStyle
	{
		public GUIStyleState normal = new GUIStyleState(), onNormal = new GUIStyleState();
		public GUIStyleState hover = new GUIStyleState(), onHover = new GUIStyleState(), active = new GUIStyleState();
		public RectOffset margin = new RectOffset();
		public Font font;
		public float fixedWidth, fixedHeight;

		// a style by name from the current skin, as GUILayout.BeginHorizontal("box")
		public static implicit operator GUIStyle(string str){ return GUI.skin.Style(str); }
	}

	public sealed class GUISkin : ScriptableObject
	{
		public GUIStyle box = new GUIStyle(), label = new GUIStyle(), button = new GUIStyle();
		public GUIStyle toggle = new GUIStyle(), textField = new GUIStyle();

		internal GUIStyle Style(string n){
			switch((n ?? "").ToLowerInvariant()){
			case "box": return box;
			case "button": return button;
			case "toggle": return toggle;
			case "textfield": return textField;
			default: return label;
			}
		}
	}

	public sealed class GUILayoutOption
	{
		internal bool height;
		internal float value;
	}

	public static class GUI
	{
		public delegate void WindowFunction(int id);

		internal struct Rec
		{
			public string kind, text;
			public Rect rect;
		}

		internal static List<Rec> records = new List<Rec>();
		internal static string typed;	// Host.Type, for the first TextField of the frame
		internal static Vector2 origin;	// offset of the current group (area, scroll view, window)
		static GUISkin defaultSkin, current;

		public static GUISkin skin {
			get { return current ? current : (current = defaultSkin ? defaultSkin : (defaultSkin = new GUISkin())); }
			set { current = value; }
		}
		public static Color color { get; set; } = Color.white;
		public static Color backgroundColor { get; set; } = Color.white;
		public static bool enabled { get; set; } = true;
		public static int depth { get; set; }

		// each OnGUI starts with the default state
		internal static void BeginCall(){
			current = null;
			color = backgroundColor = Color.white;
			enabled = true;
			origin = Vector2.zero;
			GUILayout.Reset();
		}

		internal static void Record(string kind, Rect abs, string text){
			records.Add(new Rec { kind = kind, rect = abs, text = text ?? string.Empty });
		}

		internal static bool Clicked(Rect abs){ return enabled && Input.clicked && abs.Contains(Input.clickAt); }

		static Rect Abs(Rect r){ return new Rect(r.x + origin.x, r.y + origin.y, r.width, r.height); }

		public static bool Button(Rect position, string text){
			Rect a = Abs(position);
			Record("Button", a, text);
			return Clicked(a);
		}

		public static void Label(Rect position, string text){ Record("Label", Abs(position), text); }
		public static void Box(Rect position, string text){ Record("Box", Abs(position), text); }
		public static void DrawTexture(Rect position, Texture image){ Record("DrawTexture", Abs(position), image ? image.name : "-"); }

		public static Rect Window(int id, Rect clientRect, WindowFunction func, string text){
			Rect a = Abs(clientRect);
			Record("Window", a, text);
			Vector2 o = origin;
			origin = new Vector2(a.x, a.y);
			try {
				func(id);
			} finally {
				origin = o;
			}
			// Unity returns the window rectangle, which may have been moved by dragging. Here the
			// given rectangle comes back unchanged.
			return clientRect;
		}
	}

	public static class Graphics
	{
		public static void DrawTexture(Rect screenRect, Texture texture){ GUI.Record("DrawTexture", screenRect, texture ? texture.name : "-"); }
	}

	// a simple layout: items are stacked in the current group (area, vertical, horizontal, scroll view)
	public static class GUILayout
	{
		class Group
		{
			public Rect rect;
			public bool horizontal;
			public int kind;	// 0 vertical/horizontal, 1 area, 2 scroll view
			public float cursor, extent;
			public Vector2 origin;	// GUI.origin to restore
		}

		static List<Group> stack = new List<Group>();

		internal static void Reset(){
			stack.Clear();
			stack.Add(new Group { rect = new Rect(0, 0, Screen.width, Screen.height) });
		}

		static Group Top { get { if(stack.Count == 0) Reset(); return stack[stack.Count - 1]; } }

		static Rect Place(float w, float h){
			Group g = Top;
			Rect r;
			if(g.horizontal){
				r = new Rect(g.rect.x + g.cursor, g.rect.y, w, h);
				g.cursor += w;
				g.extent = Math.Max(g.extent, h);
			}else{
				r = new Rect(g.rect.x, g.rect.y + g.cursor, w, h);
				g.cursor += h;
				g.extent = Math.Max(g.extent, w);
			}
			return r;
		}

		static Rect Item(GUIStyle s, string text, GUILayoutOption[] options){
			float w = s.fixedWidth, h = s.fixedHeight;
			if(options != null) foreach(GUILayoutOption o in options) if(o.height) h = o.value; else w = o.value;
			text = text ?? string.Empty;
			if(h <= 0) h = 20 * text.Split('\n').Length;
			if(w <= 0) w = Top.horizontal ? Math.Max(20, text.Length * 10) : Top.rect.width;
			return Place(w, h);
		}

		static void Push(Rect r, bool horizontal, int kind){
			stack.Add(new Group { rect = r, horizontal = horizontal, kind = kind, origin = GUI.origin });
		}

		// pops groups up to and with the last one of this kind; unmatched ends are ignored
		static Group Pop(int kind){
			int i = stack.FindLastIndex(g => g.kind == kind);
			if(i < 1) return null;
			Group g = stack[i];
			stack.RemoveRange(i, stack.Count - i);
			GUI.origin = g.origin;
			return g;
		}

		public static GUILayoutOption Width(float width){ return new GUILayoutOption { value = width }; }
		public static GUILayoutOption Height(float height){ return new GUILayoutOption { height = true, value = height }; }

		public static void BeginArea(Rect screenRect){
			Rect a = new Rect(screenRect.x + GUI.origin.x, screenRect.y + GUI.origin.y, screenRect.width, screenRect.height);
			Push(a, false, 1);
			GUI.origin = new Vector2(a.x, a.y);
		}
		public static void EndArea(){ Pop(1); }

		static void BeginGroup(bool horizontal){
			Group p = Top;
			Rect r = p.horizontal ? new Rect(p.rect.x + p.cursor, p.rect.y, 0, p.rect.height) : new Rect(p.rect.x, p.rect.y + p.cursor, p.rect.width, 0);
			Push(r, horizontal, 0);
		}

		static void EndGroup(bool horizontal){
			if(stack.Count < 2 || Top.kind != 0) return;
			Group g = Pop(0);
			if(g.horizontal) Place(g.cursor, g.extent);
			else Place(g.extent, g.cursor);
		}

		public static void BeginHorizontal(params GUILayoutOption[] options){ BeginGroup(true); }
		/// <summary>
		/// Unity draws the given style behind the group. Here the style and any options are
		/// ignored.
		/// </summary>
		public static void BeginHorizontal(GUIStyle style, params GUILayoutOption[] options){ BeginGroup(true); }
		public static void EndHorizontal(){ EndGroup(true); }

		/// <summary>
		/// Unity pushes neighbouring items apart with flexible space. Here nothing is placed, so
		/// items stay packed from the start of the group.
		/// </summary>
		public static void FlexibleSpace(){}

		public static void Label(string text, params GUILayoutOption[] options){ GUI.Record("Label", Item(GUI.skin.label, text, options), text); }
		public static void Box(string text, params GUILayoutOption[] options){ GUI.Record("Box", Item(GUI.skin.box, text, options), text); }

		public static bool Button(string text, params GUILayoutOption[] options){
			Rect r = Item(GUI.skin.button, text, options);
			GUI.Record("Button", r, text);
			return GUI.Clicked(r);
		}

		public static string TextField(string text, params GUILayoutOption[] options){
			text = text ?? string.Empty;
			if(GUI.typed != null){
				foreach(char c in GUI.typed)
					if(c != '\b') text += c;
					else if(text.Length > 0) text = text.Substring(0, text.Length - 1);
				GUI.typed = null;
			}
			GUI.Record("TextField", Item(GUI.skin.textField, text, options), text);
			return text;
		}

		public static int Toolbar(int selected, string[] texts, params GUILayoutOption[] options){
			texts = texts ?? new string[0];
			GUIStyle s = GUI.skin.button;
			float w = s.fixedWidth > 0 ? s.fixedWidth : 100, h = s.fixedHeight > 0 ? s.fixedHeight : 20;
			if(options != null) foreach(GUILayoutOption o in options) if(o.height) h = o.value; else w = o.value / Math.Max(1, texts.Length);
			Rect r = Place(w * texts.Length, h);
			GUI.Record("Toolbar", r, string.Join("|", texts));
			if(texts.Length > 0 && GUI.Clicked(r)) return Math.Min(texts.Length - 1, (int)((Input.clickAt.x - r.x) / w));
			return selected;
		}

		public static Vector2 BeginScrollView(Vector2 scrollPosition, params GUILayoutOption[] options){
			return BeginScrollView(scrollPosition, false, false, options);
		}

		public static Vector2 BeginScrollView(Vector2 scrollPosition, bool alwaysShowHorizontal, bool alwaysShowVertical, params GUILayoutOption[] options){
			Group p = Top;
			float w = p.horizontal ? 100 : p.rect.width, h = p.horizontal ? p.rect.height : p.rect.height - p.cursor;
			if(options != null) foreach(GUILayoutOption o in options) if(o.height) h = o.value; else w = o.value;
			Rect view = Place(w, h);
			Rect content = new Rect(view.x - scrollPosition.x, view.y - scrollPosition.y, w, 0);
			Push(content, false, 2);
			GUI.origin = new Vector2(content.x, content.y);
			// Unity clips the content and lets scrollbars change the position. Here nothing is
			// clipped and the position comes back unchanged, so it moves only if the caller
			// changes it.
			return scrollPosition;
		}

		public static void EndScrollView(){ Pop(2); }
	}
}
