/*
 * A wagon territory with its crepe plates and a first-appearance sequence.
 */
using System.Collections;
using UnityEngine;

public class TerritoryWagon : Territory {

	public enum State
	{
		Appearance,
		Arrival,
		PreOpen,
		Open,
		PostOpen,
		Running
	}
	public State state = State.Running;
	public Crepe[] crepes;

	public void SetColor(Data.StoreData.WagonColorParts parts, Color color) {
		transform.Find("Parts_" + (int)parts).GetComponent<SpriteRenderer>().color = color;
	}

	public void SetFirstAppearance() {
		state = State.Appearance;
		StartCoroutine(Appearance());
	}

	/// <summary>
	/// Advances one state per second and notifies the manager each time, from Appearance through
	/// Arrival, PreOpen, Open and PostOpen to Running: five steps in five seconds. Only the main
	/// Wagon territory then shows the furniture, restores normal touch mode and marks the area's
	/// first appearance done.
	/// </summary>
	private IEnumerator Appearance() {
		while (state != State.Running) {
			yield return new WaitForSeconds(1);
			state++;
			manager.gameObject.SendMessage("NotificationWagonState", state);
		}
		if (type == Type.Wagon) {
			manager.SetVisibilityFurniture(true);
			manager.tm.SetMode(TouchManager.Normal);
			manager.data.store_data[(int)manager.area].first_appearance = 0;
		}
	}
}
