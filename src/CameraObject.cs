/*
 * Caches the scene's main camera when Init is called.
 */
using UnityEngine;

public class CameraObject {

	public static Camera main;

	public static void Init() {
		main = Camera.main;
	}
}
