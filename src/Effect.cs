/*
 * A coin effect: Coin builds a group of coin sprites under the scene manager at the start point.
 * Fly then waits one second, jumps the group to the target UI coin's local position, runs the
 * registered callbacks in order and destroys the group.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Events;

public class Effect : MonoBehaviour {

	private const float DURATION = 1f;
	private List<UnityAction> finish_callbacks = new List<UnityAction>();

	public static Effect Coin(int coin, int num, Vector3 from, UICoin to, Color color) {
		GameObject obj = new GameObject("Effect_Coin");
		obj.transform.SetParent(Manager.GetSceneManager().transform);
		Utils.SetPosition(obj.transform, from);
		for (int i = 0; i < num; i++) {
			GameObject coin_obj = new GameObject("Coin_" + i);
			coin_obj.transform.SetParent(obj.transform);
			SpriteRenderer sprite = coin_obj.AddComponent<SpriteRenderer>();
			sprite.sprite = SpriteCommon.Load("Sprite/Effect/Coin");
			sprite.color = color;
		}
		Effect effect = obj.AddComponent<Effect>();
		// The target position is copied now, so later moves of the UI coin are not followed;
		// callbacks must be added before the second has passed.
		effect.StartCoroutine(effect.Fly(to.transform.localPosition));
		return effect;
	}

	private IEnumerator Fly(Vector3 to) {
		yield return new WaitForSeconds(DURATION);
		Utils.SetPosition(transform, to);
		foreach (UnityAction callback in finish_callbacks) {
			callback();
		}
		Destroy(gameObject);
	}

	public void SetLayer(int layer) {
		gameObject.layer = layer;
	}

	public void SetOrderInLayer(int order) {
		foreach (SpriteRenderer sprite in GetComponentsInChildren<SpriteRenderer>()) {
			sprite.sortingOrder = order;
		}
	}

	public void AddFinishCallback(UnityAction callback) {
		finish_callbacks.Add(callback);
	}
}
