/// <summary>
/// The clothes ids a character wears on head, tops and bottoms.
/// </summary>
public class Clothes {

	public class Set {
		public int head;
		public int tops;
		public int bottoms;
	}
}
