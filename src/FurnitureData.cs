/*
 * Loads the shared furniture prefab once into a static field.
 */
using UnityEngine;

public class FurnitureData {

	public static GameObject furniture;

	public static void Init() {
		furniture = Resources.Load<GameObject>("Prefab/Furniture/Furniture");
	}
}
