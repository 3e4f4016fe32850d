// Stand-in for the Unity engine (not rebuilt): WaitForSeconds, a coroutine's pause.
namespace UnityEngine {
	public class WaitForSeconds {
		internal float seconds;

		public WaitForSeconds(float seconds) {
			this.seconds = seconds;
		}
	}
}
