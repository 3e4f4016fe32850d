/*
 * Pins its object at the origin when Init is called.
 */
using UnityEngine;

public class FixUI : MonoBehaviour {

	public void Init() {
		Utils.SetPosition(transform, Vector2.zero);
	}
}
