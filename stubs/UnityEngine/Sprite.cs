// Stand-in for the Unity engine (not rebuilt): Sprite, an image asset.
namespace UnityEngine {
	public class Sprite : Object {
	}
}
