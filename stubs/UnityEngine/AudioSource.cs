// Stand-in for the Unity engine (not rebuilt): AudioSource; it plays nothing aloud, it only knows what it plays.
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
