/// <summary>
/// The crepe price, 100 coins, is set only when Init runs.
/// </summary>
public class Price {

	private const int CREPE_PRICE = 100;
	public static int crepe;

	public static void Init() {
		crepe = CREPE_PRICE;
	}
}
