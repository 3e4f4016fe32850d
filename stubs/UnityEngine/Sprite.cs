// Unity engine stand-in: Sprite.
namespace UnityEngine {
	public class Sprite : Object {
	}
}
