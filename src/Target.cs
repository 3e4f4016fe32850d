/// <summary>
/// Purposes a character moves for; each one indexes a territory route point.
/// </summary>
public class Target {

	public enum Purpose
	{
		Wagon,
		Flyers
	}
}
