// Stand-in for the Unity engine, written for this project; not Unity's code.
using System.Collections.Generic;

namespace UnityEngine
{
	public enum KeyCode
	{
		None = 0, Return = 13, Escape = 27, Space = 32, A = 97, B = 98,
		UpArrow = 273, DownArrow = 274, RightArrow = 275, LeftArrow = 276, Mouse0 = 323, Mouse1, Mouse2
	}

	public struct Touch
	{
		public int fingerId;
		public Vector2 position, deltaPosition;
	}

	/// <summary>
	/// The host sets the state through the stand-in-only setters; a value stays until set again,
	/// and a press or release counts as Down or Up during the next frame only.
	/// </summary>
	public static partial class Input
	{
		static readonly HashSet<KeyCode> held = new HashSet<KeyCode>(), down = new HashSet<KeyCode>(), up = new HashSet<KeyCode>();
		static readonly Dictionary<string, float> axes = new Dictionary<string, float>();
		static Touch[] touches = new Touch[0];

		public static Vector3 mousePosition { get; private set; }
		public static int touchCount => touches.Length;
		public static Touch GetTouch(int index) => touches[index];
		public static float GetAxis(string axisName) => axes.TryGetValue(axisName, out float v) ? v : 0f;
		public static bool GetKey(KeyCode key) => held.Contains(key);
		public static bool GetKeyDown(KeyCode key) => down.Contains(key);
		public static bool GetKeyUp(KeyCode key) => up.Contains(key);
		public static bool GetMouseButton(int button) => GetKey(KeyCode.Mouse0 + button);
		public static bool GetMouseButtonDown(int button) => GetKeyDown(KeyCode.Mouse0 + button);
		public static bool GetMouseButtonUp(int button) => GetKeyUp(KeyCode.Mouse0 + button);

		public static void SetKey(KeyCode key, bool pressed) // stand-in only
		{
			if (pressed ? held.Add(key) : held.Remove(key))
			{
				(pressed ? down : up).Add(key);
			}
		}

		public static void SetMouseButton(int button, bool pressed) => SetKey(KeyCode.Mouse0 + button, pressed); // stand-in only
		public static void SetMousePosition(Vector3 position) => mousePosition = position; // stand-in only
		public static void SetAxis(string axis, float value) => axes[axis] = value; // stand-in only
		public static void SetTouches(params Touch[] touches) => Input.touches = touches ?? new Touch[0]; // stand-in only

		// Called by Host.Frame at the end of each frame.
		internal static void EndFrame()
		{
			down.Clear();
			up.Clear();
		}

		// Also puts the screen back to its default size.
		internal static void Reset()
		{
			held.Clear();
			EndFrame();
			axes.Clear();
			touches = new Touch[0];
			mousePosition = Vector3.zero;
			Screen.width = 1280;
			Screen.height = 720;
		}
	}

	public static class Screen
	{
		public static int width { get; set; } = 1280; // setter stand-in only
		public static int height { get; set; } = 720; // setter stand-in only
	}
}
