/*
 * A speech bubble sprite, loaded by kind and placed under a parent.
 */
using UnityEngine;

public class Speech : MonoBehaviour {

	public static Speech Create(Transform parent, string kind) {
		GameObject obj = new GameObject("Speech_" + kind);
		obj.transform.SetParent(parent);
		obj.AddComponent<SpriteRenderer>().sprite = SpriteCommon.Load("Sprite/Speech/" + kind);
		return obj.AddComponent<Speech>();
	}

	/// <summary>
	/// Sets the bubble's order and returns the next free order, so calls can be chained.
	/// </summary>
	public int SetOrderInLayer(int value) {
		GetComponent<SpriteRenderer>().sortingOrder = value;
		return value + 1;
	}
}
