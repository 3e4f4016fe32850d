/*
 * Caches clothes sprites by id and loads each only once; Init must run first and empties the
 * cache.
 */
using System.Collections.Generic;
using UnityEngine;

public class SpriteClothes {

	private static Dictionary<int, Sprite> sprites;

	public static void Init() {
		sprites = new Dictionary<int, Sprite>();
	}

	public static Sprite Get(int id) {
		if (!sprites.ContainsKey(id)) {
			sprites[id] = SpriteCommon.Load("Sprite/Clothes/" + id);
		}
		return sprites[id];
	}
}
