// Unity engine stand-in: GameObject.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine {
	public class GameObject : Object {
		public Transform transform;
		public bool activeSelf = true;
		public int layer;
		internal Func<GameObject> prefab;
		private List<Component> components = new List<Component>();

		public GameObject(string name) {
			this.name = name;
			transform = AddComponent<Transform>();
		}

		public void SetActive(bool value) {
			activeSelf = value;
		}

		internal bool IsActive() {
			return activeSelf && (transform.parent == null || transform.parent.gameObject.IsActive());
		}

		public T AddComponent<T>() where T : Component, new() {
			T component = new T();
			component.gameObject = this;
			components.Add(component);
			if (component is MonoBehaviour behaviour) {
				MonoBehaviour.live.Add(behaviour);
			}
			return component;
		}

		public T GetComponent<T>() where T : Component {
			return components.OfType<T>().FirstOrDefault();
		}

		public T[] GetComponentsInChildren<T>() where T : Component {
			List<T> found = components.OfType<T>().ToList();
			foreach (Transform child in transform.children) {
				found.AddRange(child.gameObject.GetComponentsInChildren<T>());
			}
			return found.ToArray();
		}

		// Calls the named method, private or not, on each component that has it.
		public void SendMessage(string method_name, object value = null) {
			foreach (Component component in components.ToArray()) {
				component.Call(method_name, value);
			}
		}

		internal void Remove() {
			foreach (Transform child in transform.children.ToArray()) {
				child.gameObject.Remove();
			}
			SendMessage("OnDestroy");
			foreach (Component component in components) {
				MonoBehaviour.live.Remove(component as MonoBehaviour);
			}
		}
	}
}
