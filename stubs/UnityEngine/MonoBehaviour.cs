// Unity engine stand-in: MonoBehaviour.
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine {
	public class MonoBehaviour : Behaviour {
		internal static List<MonoBehaviour> live = new List<MonoBehaviour>();
		private List<Coroutine> coroutines = new List<Coroutine>();

		public Coroutine StartCoroutine(IEnumerator routine) {
			Coroutine coroutine = new Coroutine { routine = routine };
			coroutines.Add(coroutine);
			Resume(coroutine);
			return coroutine;
		}

		public void StopCoroutine(Coroutine coroutine) {
			coroutines.Remove(coroutine);
		}

		private void Resume(Coroutine coroutine) {
			if (coroutine.routine.MoveNext()) {
				WaitForSeconds wait = coroutine.routine.Current as WaitForSeconds;
				coroutine.wait = (wait != null) ? wait.seconds : 0f;
			} else {
				coroutines.Remove(coroutine);
			}
		}

		// One frame for the host: Update on every active behaviour, then coroutines advanced by delta_time.
		public static void Step(float delta_time) {
			Time.deltaTime = delta_time;
			foreach (MonoBehaviour behaviour in live.ToArray()) {
				if (live.Contains(behaviour) && behaviour.enabled && behaviour.gameObject.IsActive()) {
					behaviour.Call("Update", null);
				}
			}
			foreach (MonoBehaviour behaviour in live.ToArray()) {
				if (!behaviour.gameObject.IsActive()) {
					continue;
				}
				foreach (Coroutine coroutine in behaviour.coroutines.ToArray()) {
					coroutine.wait -= delta_time;
					if (coroutine.wait <= 0.0001f && behaviour.coroutines.Contains(coroutine)) {
						behaviour.Resume(coroutine);
					}
				}
			}
		}
	}
}
