/// <summary>
/// Route ids passed along with a character's purpose.
/// </summary>
public class Route {

	public enum SpecificID
	{
		None
	}
}
