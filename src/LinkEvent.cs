/// <summary>
/// Keeps the shared data in a static field for later use.
/// </summary>
public class LinkEvent {

	private static Data data;

	public static void Init(Data data) {
		LinkEvent.data = data;
	}
}
