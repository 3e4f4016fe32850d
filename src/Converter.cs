/// <summary>
/// Gives the furniture type's enum name, used in object and sprite paths.
/// </summary>
public class Converter {

	public static string FurnitureStr(Furniture.Type type) {
		return type.ToString();
	}
}
