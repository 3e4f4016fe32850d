/// <summary>
/// Stores the no-ads flag in a static field for other code to read.
/// </summary>
public class Boot {

	public static bool no_ads;

	public static void InitExteriorObj(bool no_ads) {
		Boot.no_ads = no_ads;
	}
}
