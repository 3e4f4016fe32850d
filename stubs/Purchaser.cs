// Stand-in for the billing service (not rebuilt): it sells nothing, so every purchase stays unpaid.
public class Purchaser {
	private static Purchaser purchaser;

	public static Purchaser Init(Manager manager) {
		if (purchaser == null) {
			purchaser = new Purchaser();
		}
		return purchaser;
	}
}
