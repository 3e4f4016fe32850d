// Stand-in for the Unity engine (not rebuilt): Time, set by the host's frame step.
namespace UnityEngine {
	public static class Time {
		public static float deltaTime;
	}
}
