// Stand-in for the Unity engine (not rebuilt): Input; the host sets the keys held and let go this frame.
using System.Collections.Generic;

namespace UnityEngine {
	public enum KeyCode {
		Escape,
		Menu
	}

	public static class Input {
		public static List<KeyCode> held = new List<KeyCode>();
		public static List<KeyCode> released = new List<KeyCode>();

		public static bool GetKey(KeyCode key) {
			return held.Contains(key);
		}

		public static bool GetKeyUp(KeyCode key) {
			return released.Contains(key);
		}
	}
}
