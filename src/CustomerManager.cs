/// <summary>
/// Tops up customers for registered stores other than the main area, and rebuilds the main area's
/// saved customers as characters. CheckCustomerReg adds at most one customer per store per call, up
/// to five, taking the lowest free id: with ids 0 and 2 taken it adds 1. GetCustomer reads the
/// shared Data instance and returns null when no customer matches.
/// </summary>
public class CustomerManager {

	private const int CUSTOMER_MAX = 5;
	private Manager manager;

	public static CustomerManager Init(Manager manager) {
		return new CustomerManager { manager = manager };
	}

	public static Data.StoreData.Customer GetCustomer(Data.AreaData.eArea area, int customer_id) {
		return Data.Init().store_data[(int)area].customers.Find(customer => customer.customer_id == customer_id);
	}

	public void CheckCustomerReg() {
		Data data = manager.data;
		for (int i = 0; i < data.store_data.Length; i++) {
			Data.StoreData store = data.store_data[i];
			if (store.reg == 1 && (Data.AreaData.eArea)i != data.main_area && store.customers.Count < CUSTOMER_MAX) {
				int customer_id = 0;
				while (store.customers.Exists(customer => customer.customer_id == customer_id)) {
					customer_id++;
				}
				store.customers.Add(new Data.StoreData.Customer { customer_id = customer_id });
			}
		}
	}

	public void RestoreCustomerFromList() {
		foreach (Data.StoreData.Customer customer in manager.data.store_data[(int)manager.data.main_area].customers) {
			Manager.AddCharacter(customer.customer_id, customer.type, customer.id, customer.clothes, Target.Purpose.Wagon);
		}
	}
}
