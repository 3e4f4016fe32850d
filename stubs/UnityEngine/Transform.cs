// Unity engine stand-in: Transform.
using System.Collections.Generic;

namespace UnityEngine {
	public class Transform : Component {
		public Transform parent;
		public Vector3 localPosition;
		internal List<Transform> children = new List<Transform>();

		public void SetParent(Transform new_parent) {
			parent?.children.Remove(this);
			parent = new_parent;
			parent?.children.Add(this);
		}

		public Transform Find(string child_name) {
			return children.Find(child => child.name == child_name);
		}

		public Vector3 TransformPoint(Vector3 point) {
			Vector3 world = localPosition + point;
			return (parent == null) ? world : parent.TransformPoint(world);
		}
	}
}
