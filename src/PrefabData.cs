/*
 * Loads the present box prefab once into a static field.
 */
using UnityEngine;

public class PrefabData {

	public static GameObject present_box;

	public static void Init() {
		present_box = Resources.Load<GameObject>("Prefab/Common/PresentBox");
	}
}
