// Stand-in for the Unity engine (not rebuilt): LayerMask, with Unity's one built-in layer name used here.
namespace UnityEngine {
	public static class LayerMask {
		public static int NameToLayer(string layer_name) {
			return (layer_name == "Default") ? 0 : -1;
		}
	}
}
