// Unity engine stand-in: WaitForSeconds.
namespace UnityEngine {
	public class WaitForSeconds {
		internal float seconds;

		public WaitForSeconds(float seconds) {
			this.seconds = seconds;
		}
	}
}
