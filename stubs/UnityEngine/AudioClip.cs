// Stand-in for the Unity engine (not rebuilt): AudioClip, a sound asset.
namespace UnityEngine {
	public class AudioClip : Object {
	}
}
