/*
 * A touch target; callers add listeners to its ClickUp event.
 */
using UnityEngine;
using UnityEngine.Events;

public class TouchEvent : MonoBehaviour {

	public UnityEvent ClickUp = new UnityEvent();
}
