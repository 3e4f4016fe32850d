// Unity engine stand-in: Camera.
namespace UnityEngine {
	public class Camera : Behaviour {
		private const float PIXELS_PER_UNIT = 100f;
		private static Camera main_camera;

		public static Camera main {
			get {
				if (main_camera == null) {
					main_camera = new GameObject("Main Camera").AddComponent<Camera>();
				}
				return main_camera;
			}
		}

		public Vector3 WorldToScreenPoint(Vector3 position) {
			return new Vector3(540f + position.x * PIXELS_PER_UNIT, 960f + position.y * PIXELS_PER_UNIT, position.z);
		}
	}
}
