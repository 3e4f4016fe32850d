/*
 * Caches character sprites by path and loads each only on its first request; Init must run first
 * and empties the cache.
 */
using System.Collections.Generic;
using UnityEngine;

public class SpriteCharacter {

	private static Dictionary<string, Sprite> sprites;

	public static void Init() {
		sprites = new Dictionary<string, Sprite>();
	}

	public static Sprite Get(Character.Type type, int id) {
		string path = "Sprite/Character/" + type + "_" + id;
		if (!sprites.ContainsKey(path)) {
			sprites[path] = SpriteCommon.Load(path);
		}
		return sprites[path];
	}
}
