// Stand-in for the Unity engine (not rebuilt): SceneManager; it records the scene the host loads next.
namespace UnityEngine.SceneManagement {
	public static class SceneManager {
		public static string next_scene;

		public static void LoadScene(string scene_name) {
			next_scene = scene_name;
		}
	}
}
