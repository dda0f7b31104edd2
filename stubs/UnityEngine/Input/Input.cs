// Stand-in for Unity's UnityEngine.Input: a desktop window with no touch screen and nobody at the mouse or keyboard, so no touch, button or key is ever down.
using System;

namespace UnityEngine
{
	public static partial class Input
	{
		private static readonly Touch[] s_NoTouches = new Touch[0];

		public static Vector3 mousePosition { get { return Vector3.zero; } }

		public static int touchCount { get { return 0; } }

		/// <summary>A fresh array each call, as in Unity.</summary>
		public static Touch[] touches { get { return (Touch[])s_NoTouches.Clone(); } }

		public static Touch GetTouch(int index)
		{
			throw new ArgumentException("Index out of bounds.");
		}

		public static bool GetMouseButton(int button) { return false; }
		public static bool GetMouseButtonDown(int button) { return false; }
		public static bool GetMouseButtonUp(int button) { return false; }
		public static bool GetKeyDown(KeyCode key) { return false; }
	}

	/// <summary>One finger on the screen.</summary>
	public partial struct Touch
	{
		public int fingerId { get; set; }
		public Vector2 position { get; set; }
		public TouchPhase phase { get; set; }
	}

	public enum TouchPhase { Began = 0, Moved = 1, Stationary = 2, Ended = 3, Canceled = 4 }

	public enum KeyCode { None = 0, Backspace = 8, Tab = 9, Return = 13, Escape = 27, Space = 32 }
}
