/*
 * Shared helpers: a coin prompt with OK and Cancel buttons wired to the manager, and tests for the
 * part-time harvest states.
 */
using UnityEngine;

public class Common {

	/// <summary>
	/// Builds its own object under the manager; Remove destroys it together with its button
	/// children.
	/// </summary>
	public class UICoinPresent {
		private GameObject prompt;

		public UICoinPresent(Manager manager, int coin) {
			prompt = new GameObject("UICoinPresent");
			prompt.transform.SetParent(manager.transform);
			prompt.AddComponent<UICoin>().coin = coin;
			AddButton("OK").ClickUp.AddListener(manager.CoinVideoOK);
			AddButton("Cancel").ClickUp.AddListener(manager.CoinVideoCancel);
		}

		private TouchEvent AddButton(string button_name) {
			GameObject button = new GameObject(button_name);
			button.transform.SetParent(prompt.transform);
			return button.AddComponent<TouchEvent>();
		}

		public void Remove(Manager manager) {
			Object.Destroy(prompt);
		}
	}

	/// <summary>
	/// Each IsHarvest test is true for exactly one eState value.
	/// </summary>
	public static bool IsHarvestStrawberry(ParttimeManager.eState state) {
		return (state == ParttimeManager.eState.HarvestStrawberry);
	}

	public static bool IsHarvestBanana(ParttimeManager.eState state) {
		return (state == ParttimeManager.eState.HarvestBanana);
	}

	public static bool IsHarvestGrape(ParttimeManager.eState state) {
		return (state == ParttimeManager.eState.HarvestGrape);
	}

	public static bool IsHarvestFish(ParttimeManager.eState state) {
		return (state == ParttimeManager.eState.HarvestFish);
	}

	public static bool IsHarvestMushroom(ParttimeManager.eState state) {
		return (state == ParttimeManager.eState.HarvestMushroom);
	}
}
