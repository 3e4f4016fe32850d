using UnityEngine;

public class UI {

	public static readonly Vector2 NoAds = Vector2.zero;
	/// <summary>
	/// Set and cleared by Field.
	/// </summary>
	internal static Field field;
	private static Transform buttons;
	private static UICoin ui_coin;

	public static void Init(Manager manager) {
		buttons = new GameObject("UIButton").transform;
		buttons.SetParent(manager.transform);
		ui_coin = new GameObject("UICoin").AddComponent<UICoin>();
		ui_coin.transform.SetParent(manager.transform);
		// Parented to the manager, so they go with the scene. The coin count is copied once here.
		ui_coin.coin = manager.data.coin;
	}

	public static void SetUIButton(Vector2 pos) {
		Utils.SetPosition(buttons, pos);
	}

	public static Field GetField() {
		return field;
	}

	public static UICoin GetUICoin() {
		return ui_coin;
	}
}
