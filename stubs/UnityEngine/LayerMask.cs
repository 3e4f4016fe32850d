// Unity engine stand-in: LayerMask.
namespace UnityEngine {
	public static class LayerMask {
		public static int NameToLayer(string layer_name) {
			return (layer_name == "Default") ? 0 : -1;
		}
	}
}
