// Unity engine stand-in: Resources.
using System;
using System.Collections.Generic;

namespace UnityEngine {
	public static class Resources {
		private static Dictionary<string, Func<GameObject>> prefabs = new Dictionary<string, Func<GameObject>>();

		// For the host: make builds a new copy of the prefab at path.
		public static void Register(string path, Func<GameObject> make) {
			prefabs[path] = make;
		}

		// A registered prefab's handle, or null: the stand-in has no other assets.
		public static T Load<T>(string path) where T : Object {
			if (typeof(T) == typeof(GameObject) && prefabs.ContainsKey(path)) {
				return (T)(Object)new GameObject(path) { prefab = prefabs[path] };
			}
			return null;
		}

		public static void UnloadUnusedAssets() {
		}
	}
}
