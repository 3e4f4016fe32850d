// Unity engine stand-in: Application.
namespace UnityEngine {
	public enum RuntimePlatform {
		LinuxPlayer,
		Android
	}

	public static class Application {
		public static RuntimePlatform platform = RuntimePlatform.LinuxPlayer;
		public static string persistentDataPath = ".";
		public static bool quit_requested;

		public static void Quit() {
			quit_requested = true;
		}
	}
}
