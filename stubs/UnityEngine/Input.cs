// A stand-in for the Unity engine: Input, fed by Host.MouseDown/MouseUp/Touch/Key for one frame.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	/// <summary>
	/// Mouse, touch and key state that the internal setters fill during a frame; EndFrame clears
	/// the one-frame flags (down, up, click, keys), while held buttons and the mouse position
	/// persist until Clear.
	/// </summary>
	public enum TouchPhase { Began, Moved, Stationary, Ended, Canceled }

	public enum KeyCode
	{
		None = 0, Return = 13, Escape = 27, Space = 32,
		A = 97, B, C, D, E, F, G, H, I, J, K, L, M, N, O, P, Q, R, S, T, U, V, W, X, Y, Z
	}

	public struct Touch
	{
		public Vector2 position { get; set; }
		public Vector2 deltaPosition { get; set; }
		public TouchPhase phase { get; set; }
	}

	public static class Input
	{
		static bool[] held = new bool[3], down = new bool[3], up = new bool[3];
		static Vector2 mouse;	// GUI coordinates
		static bool touching;
		static Touch touch;
		static Vector2 lastTouch;
		internal static HashSet<KeyCode> keys = new HashSet<KeyCode>();
		internal static bool clicked;	// left button released this frame at clickAt (GUI coordinates)
		internal static Vector2 clickAt;

		public static Vector3 mousePosition { get { return new Vector3(mouse.x, Screen.height - mouse.y, 0); } }
		public static bool GetMouseButton(int button){ return button >= 0 && button < 3 && held[button]; }
		public static bool GetMouseButtonDown(int button){ return button >= 0 && button < 3 && down[button]; }
		public static bool GetMouseButtonUp(int button){ return button >= 0 && button < 3 && up[button]; }
		/// <summary>
		/// There is at most one touch here, unlike Unity, which reports every finger.
		/// </summary>
		public static int touchCount { get { return touching ? 1 : 0; } }
		public static bool GetKey(KeyCode key){ return keys.Contains(key); }
		public static bool GetKeyDown(KeyCode key){ return keys.Contains(key); }	// a key is held for one frame
		public static Vector3 acceleration { get { return Host.Acceleration; } }

		public static Touch GetTouch(int index){
			if(!touching || index != 0) throw new ArgumentException("Index out of bounds.");
			return touch;
		}

		internal static void Mouse(int button, bool press, float x, float y){
			mouse = new Vector2(x, y);
			if(button < 0 || button > 2) return;
			held[button] = press;
			if(press) down[button] = true;
			else up[button] = true;
			if(!press && button == 0){
				clicked = true;
				clickAt = mouse;
			}
		}

		internal static void SetTouch(TouchPhase phase, float x, float y){
			Vector2 p = new Vector2(x, Screen.height - y);
			Touch t = new Touch();
			t.position = p;
			t.deltaPosition = phase == TouchPhase.Began ? Vector2.zero : p - lastTouch;
			t.phase = phase;
			touch = t;
			touching = true;
			lastTouch = p;
			mouse = new Vector2(x, y);	// touches move the mouse, as on a device
			if(phase == TouchPhase.Ended){	// and IMGUI takes a touch's end as a click
				clicked = true;
				clickAt = mouse;
			}
		}

		internal static void EndFrame(){
			Array.Clear(down, 0, 3);
			Array.Clear(up, 0, 3);
			touching = clicked = false;
			keys.Clear();
			GUI.typed = null;
		}

		internal static void Clear(){
			EndFrame();
			Array.Clear(held, 0, 3);
			mouse = lastTouch = Vector2.zero;
		}
	}
}
