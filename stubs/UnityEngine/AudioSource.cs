// Unity engine stand-in: AudioSource.
namespace UnityEngine {
	public class AudioSource : Behaviour {
		public AudioClip clip;
		public bool loop;
		public float volume = 1f;
		public bool isPlaying;

		public void Play() {
			isPlaying = true;
		}
	}
}
