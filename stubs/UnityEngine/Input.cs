// Unity engine stand-in: Input.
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
