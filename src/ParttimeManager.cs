/// <summary>
/// Handles part-time workers for the stores. CheckParttimerReg adds one stock per visiting worker
/// to each registered store other than the main area. GetStockSales sells stock to waiting
/// customers, oldest first, and each sale removes a customer and adds Price.crepe coins: 3
/// customers and 2 stock leave 1 customer and add 200 coins at price 100. On restore, dogs whose
/// worker is harvesting are disabled; dog.id indexes worker.
/// </summary>
public class ParttimeManager {

	public enum eState
	{
		None,
		HarvestStrawberry,
		HarvestBanana,
		HarvestGrape,
		HarvestFish,
		HarvestMushroom
	}
	private Manager manager;

	public static ParttimeManager Init(Manager manager) {
		return new ParttimeManager { manager = manager };
	}

	public void CheckParttimerReg() {
		Data data = manager.data;
		for (int i = 0; i < data.store_data.Length; i++) {
			Data.StoreData store = data.store_data[i];
			if (store.reg == 1 && (Data.AreaData.eArea)i != data.main_area) {
				store.stock += store.visit_parttimer.Count;
			}
		}
	}

	public static void GetStockSales(Data.AreaData.eArea area) {
		Data data = Data.Init();
		Data.StoreData store = data.store_data[(int)area];
		while (store.customers.Count > 0 && store.stock > 0) {
			store.customers.RemoveAt(0);
			store.stock--;
			data.SetCoinCount(data.coin + Price.crepe);
		}
	}

	public void SetAllWorkerStateNone(Data.AreaData.eArea area) {
		foreach (int id in manager.data.store_data[(int)area].visit_parttimer) {
			manager.data.worker[id].state = eState.None;
		}
	}

	public void RestoreWorkerFromState() {
		foreach (Character dog in manager.dogs) {
			eState state = manager.data.worker[dog.id].state;
			if (Common.IsHarvestStrawberry(state) || Common.IsHarvestBanana(state) || Common.IsHarvestGrape(state) || Common.IsHarvestFish(state) || Common.IsHarvestMushroom(state)) {
				dog.SetEnabled(false);
			}
		}
	}
}
