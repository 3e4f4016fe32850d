// Unity engine stand-in: HideInInspector.
using System;

namespace UnityEngine {
	public class HideInInspector : Attribute {
	}
}
