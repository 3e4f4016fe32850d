/*
 * Loads the sprite mask material once into a static field.
 */
using UnityEngine;

public class MaterialData {

	public static Object sprite_mask;

	public static void Init() {
		sprite_mask = Resources.Load<Object>("Material/SpriteMask");
	}
}
