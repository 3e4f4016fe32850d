// Stand-in for the Unity engine (not rebuilt): Coroutine, a running routine of a MonoBehaviour.
using System.Collections;

namespace UnityEngine {
	public class Coroutine {
		internal IEnumerator routine;
		internal float wait;
	}
}
