// Stand-in for the Unity engine (not rebuilt): HideInInspector, an editor hint.
using System;

namespace UnityEngine {
	public class HideInInspector : Attribute {
	}
}
