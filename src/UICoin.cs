using UnityEngine;

public class UICoin : MonoBehaviour {

	public int coin;

	public static void FinishedEffectCoin(int coin) {
		// Changes only the shown count, not Data.coin.
		UI.GetUICoin().coin += coin;
	}
}
