// Stand-in for UnityEngine's Input, fed by the host (engine not available here).
using System.Collections.Generic;

namespace UnityEngine
{
	public static class Input
	{
		static readonly HashSet<KeyCode> held = new HashSet<KeyCode>();
		static readonly HashSet<KeyCode> pressedSince = new HashSet<KeyCode>(), releasedSince = new HashSet<KeyCode>();
		static HashSet<KeyCode> down = new HashSet<KeyCode>(), up = new HashSet<KeyCode>();
		static string[] joystickNames = new string[0];
		static int resetFrame = -1;

		// Host side: the player's input, seen by the game from the next frame on.
		public static void SetKey(KeyCode key, bool pressed)
		{
			if (pressed && held.Add(key)) pressedSince.Add(key);
			else if (!pressed && held.Remove(key)) releasedSince.Add(key);
		}
		public static void SetMousePosition(Vector3 position) { mousePosition = position; }
		public static void SetJoystickNames(string[] names) { joystickNames = names ?? new string[0]; }

		internal static void BeginFrame()
		{
			down = new HashSet<KeyCode>(pressedSince);
			up = new HashSet<KeyCode>(releasedSince);
			pressedSince.Clear();
			releasedSince.Clear();
		}

		internal static KeyCode[] PressedThisFrame() { return Live ? new List<KeyCode>(down).ToArray() : new KeyCode[0]; }

		internal static void Reset()
		{
			held.Clear();
			pressedSince.Clear();
			releasedSince.Clear();
			down.Clear();
			up.Clear();
			joystickNames = new string[0];
			mousePosition = new Vector3(0f, 0f, 0f);
			resetFrame = -1;
		}

		static bool Live { get { return resetFrame != Time.frameCount; } }

		public static bool GetKey(KeyCode key) { return Live && held.Contains(key); }
		public static bool GetKeyDown(KeyCode key) { return Live && down.Contains(key); }
		public static bool GetKeyUp(KeyCode key) { return Live && up.Contains(key); }
		public static bool GetMouseButton(int button) { return GetKey(KeyCode.Mouse0 + button); }
		public static bool GetMouseButtonDown(int button) { return GetKeyDown(KeyCode.Mouse0 + button); }
		public static bool GetMouseButtonUp(int button) { return GetKeyUp(KeyCode.Mouse0 + button); }
		public static bool anyKey { get { return Live && held.Count > 0; } }
		public static bool anyKeyDown { get { return Live && down.Count > 0; } }
		public static Vector3 mousePosition { get; private set; }

		// No axis is fed here (the host types keys and points the mouse): each reads 0.
		public static float GetAxis(string axisName) { return 0f; }
		public static string[] GetJoystickNames() { return (string[])joystickNames.Clone(); }

		// Everything reads as released (and axes as 0) for the rest of this frame.
		public static void ResetInputAxes() { resetFrame = Time.frameCount; }
	}
}
