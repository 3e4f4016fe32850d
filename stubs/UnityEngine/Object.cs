// Unity engine stand-in: Object.
namespace UnityEngine {
	public class Object {
		public virtual string name { get; set; }

		public static void Destroy(Object obj) {
			GameObject game_object = (GameObject)obj;
			game_object.transform.SetParent(null);
			game_object.Remove();
		}

		// Resources.Load hands out a prefab's handle; each Instantiate makes a new copy from it.
		public static GameObject Instantiate(GameObject original, Transform parent) {
			GameObject copy = original.prefab();
			copy.transform.SetParent(parent);
			return copy;
		}
	}
}
