using UnityEngine;

public class SpriteCommon {

	private static Sprite blank;

	public static void Init() {
		blank = new Sprite { name = "blank" };
	}

	// The art is missing: a sprite that Resources lacks is the blank placeholder.
	public static Sprite Load(string path) {
		return Resources.Load<Sprite>(path) ?? blank;
	}
}
