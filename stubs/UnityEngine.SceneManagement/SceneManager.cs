// Unity engine stand-in: SceneManager.
namespace UnityEngine.SceneManagement {
	public static class SceneManager {
		public static string next_scene;

		public static void LoadScene(string scene_name) {
			next_scene = scene_name;
		}
	}
}
