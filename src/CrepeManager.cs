/// <summary>
/// Keeps the data and one store's data in static fields for later use.
/// </summary>
public class CrepeManager {

	private static Data data;
	private static Data.StoreData store;

	public static void Init(Data data, Data.StoreData store) {
		CrepeManager.data = data;
		CrepeManager.store = store;
	}
}
