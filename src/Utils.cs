using UnityEngine;

public class Utils {

	public class Corner {
		public Vector2 min;
		public Vector2 max;
	}

	public static void Log(string message) {
		Debug.Log(message);
	}

	public static void SetPosition(Transform transform, Vector3 pos) {
		// Sets the local position. A Vector2 passed in gets z 0.
		transform.localPosition = pos;
	}

	public static GameObject Load(string path, Transform parent) {
		// Instantiate throws if nothing is found at the path.
		return Object.Instantiate(Resources.Load<GameObject>(path), parent);
	}
}
