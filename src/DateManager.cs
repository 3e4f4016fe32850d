/// <summary>
/// Keeps the scene manager in a static field for later use.
/// </summary>
public class DateManager {

	private static Manager manager;

	public static void Init(Manager manager) {
		DateManager.manager = manager;
	}
}
