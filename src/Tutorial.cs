/// <summary>
/// A mission counts as achieved once its progress value exceeds index, e.g. 3 covers indexes 0 to
/// 2.
/// </summary>
public class Tutorial {

	private static Manager manager;

	public static void Init(Manager manager) {
		Tutorial.manager = manager;
	}

	public static bool IsAchieved(Data.MissionData.CategoryType category, int index) {
		return (manager.data.mission[(int)category] > index);
	}
}
