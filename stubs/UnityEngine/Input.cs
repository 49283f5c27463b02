// Stand-in for Unity's Input: the host sets the mouse, keys and touches for one frame at a time.
using System.Collections.Generic;

namespace UnityEngine
{
	public enum KeyCode
	{
		/// <summary>
		/// Members count from zero here, so their int values differ from Unity's, where A is 97 and
		/// Space is 32.
		/// </summary>
		None, A, B, C, D, E, F, G, H, I, J, K, L, M, N, O, P, Q, R, S, T, U, V, W, X, Y, Z,
		UpArrow, DownArrow, LeftArrow, RightArrow, Space, Return, Escape
	}

	public enum TouchPhase { Began, Moved, Stationary, Ended, Canceled }

	public enum DeviceOrientation { Unknown, Portrait, PortraitUpsideDown, LandscapeLeft, LandscapeRight, FaceUp, FaceDown }

	public struct Touch
	{
		public int fingerId;
		public Vector2 position;
		public TouchPhase phase;
	}

	public static class Input
	{
		static readonly HashSet<KeyCode> keysDown = new HashSet<KeyCode>(), keysUp = new HashSet<KeyCode>();
		static bool mouseDown, mouseHeld, mouseUp;
		static Touch[] touchList = new Touch[0];

		public static Vector3 mousePosition { get; private set; }
		/// <summary>
		/// Always LandscapeLeft, unlike Unity, which reports the device's orientation.
		/// </summary>
		public static DeviceOrientation deviceOrientation { get { return DeviceOrientation.LandscapeLeft; } }
		public static Touch[] touches { get { return touchList; } }
		public static int touchCount { get { return touchList.Length; } }

		public static bool GetMouseButtonDown(int button) { return button == 0 && mouseDown; }
		public static bool GetMouseButton(int button) { return button == 0 && mouseHeld; }
		public static bool GetMouseButtonUp(int button) { return button == 0 && mouseUp; }
		public static bool GetKeyDown(KeyCode key) { return keysDown.Contains(key); }
		public static bool GetKeyUp(KeyCode key) { return keysUp.Contains(key); }

		// The host's side: what the player does during the next frame (a finger is both the mouse and a touch).
		public static void SetPointer(Vector2 position, TouchPhase phase)
		{
			mousePosition = position;
			mouseDown = phase == TouchPhase.Began;
			mouseHeld = phase != TouchPhase.Ended;
			mouseUp = phase == TouchPhase.Ended;
			touchList = new[] { new Touch { position = position, phase = phase } };
		}

		public static void PressKey(KeyCode key) { keysDown.Add(key); }
		public static void ReleaseKey(KeyCode key) { keysUp.Add(key); }

		internal static void EndFrame() { Clear(); }

		internal static void Clear()
		{
			mouseDown = mouseHeld = mouseUp = false;
			touchList = new Touch[0];
			keysDown.Clear();
			keysUp.Clear();
		}
	}
}
