/// <summary>
/// Facing directions for placed pieces; Furniture uses Left to pick the side its route point is on.
/// </summary>
public class Entity {

	public enum Dir
	{
		Down,
		Left
	}
}
