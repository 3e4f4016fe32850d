// Stand-in for the Unity engine (not rebuilt): Camera, a fixed view of the scene.
namespace UnityEngine {
	public class Camera : Behaviour {
		private const float PIXELS_PER_UNIT = 100f;
		private static readonly Vector2 SCREEN_CENTER = new Vector2(540f, 960f);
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
			return new Vector3(SCREEN_CENTER.x + position.x * PIXELS_PER_UNIT, SCREEN_CENTER.y + position.y * PIXELS_PER_UNIT, position.z);
		}
	}
}
