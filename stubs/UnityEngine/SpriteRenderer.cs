// Unity engine stand-in: SpriteRenderer.
namespace UnityEngine {
	public enum SpriteMaskInteraction {
		None,
		VisibleInsideMask,
		VisibleOutsideMask
	}

	public class SpriteRenderer : Behaviour {
		public Sprite sprite;
		public Color color = Color.white;
		public int sortingOrder;
		public SpriteMaskInteraction maskInteraction;
	}
}
