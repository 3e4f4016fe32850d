// Unity engine stand-in: AudioClip.
namespace UnityEngine {
	public class AudioClip : Object {
	}
}
