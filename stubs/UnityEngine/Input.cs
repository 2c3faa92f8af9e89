// Stand-in for the Unity 4 engine: input that the player loop and the tests feed before a frame.
using System.Collections.Generic;

namespace UnityEngine
{
	public enum KeyCode
	{
		None = 0, Backspace = 8, Tab = 9, Return = 13, Escape = 27, Space = 32,
		UpArrow = 273, DownArrow = 274, RightArrow = 275, LeftArrow = 276
	}

	public static class Input
	{
		static bool held, down, up;
		static Vector3 position;
		static readonly HashSet<KeyCode> keys = new HashSet<KeyCode>();
		static string typed = string.Empty;

		public static Vector3 mousePosition { get { return position; } }
		public static string inputString { get { return typed; } }
		/// <summary>
		/// Only button 0 is tracked here; Unity also reports buttons 1 and 2.
		/// </summary>
		public static bool GetMouseButtonDown(int button) { return button == 0 && down; }
		public static bool GetMouseButtonUp(int button) { return button == 0 && up; }
		public static bool GetMouseButton(int button) { return button == 0 && held; }
		public static bool GetKeyDown(KeyCode key) { return keys.Contains(key); }
		/// <summary>
		/// Here GetKey is true only in the frame a key is pressed, just like GetKeyDown, whereas
		/// Unity's GetKey stays true while the key is held.
		/// </summary>
		public static bool GetKey(KeyCode key) { return keys.Contains(key); }

		// Feeding, for the next frame: the mouse (screen point), a key press, typed text.
		public static void SetMouse(bool pressed, Vector3 screenPoint)
		{
			if (pressed && !held) down = true;
			if (!pressed && held) up = true;
			held = pressed;
			position = screenPoint;
		}

		public static void PressKey(KeyCode key)
		{
			keys.Add(key);
			TouchScreenKeyboard k = TouchScreenKeyboard.current;
			if (k == null || k.done) return;
			if (key == KeyCode.Return) k.done = true;
			if (key == KeyCode.Backspace && k.text.Length > 0) k.text = k.text.Substring(0, k.text.Length - 1);
		}

		public static void Type(string text)
		{
			typed += text;
			TouchScreenKeyboard k = TouchScreenKeyboard.current;
			if (k != null && !k.done) k.text += text;
		}

		internal static void EndFrame()
		{
			down = up = false;
			keys.Clear();
			typed = string.Empty;
		}

		internal static void Reset()
		{
			EndFrame();
			held = false;
			position = Vector3.zero;
			TouchScreenKeyboard.current = null;
		}
	}

	public class TouchScreenKeyboard
	{
		internal static TouchScreenKeyboard current;
		public string text;
		public bool done;
		public bool active = true;

		public static TouchScreenKeyboard Open(string text)
		{
			current = new TouchScreenKeyboard { text = text };
			return current;
		}
	}
}
