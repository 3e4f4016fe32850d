// Unity engine stand-in: Coroutine.
using System.Collections;

namespace UnityEngine {
	public class Coroutine {
		internal IEnumerator routine;
		internal float wait;
	}
}
