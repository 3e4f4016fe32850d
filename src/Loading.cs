/*
 * Records the scene to show and asks the scene manager to load the next one by name.
 */
using UnityEngine.SceneManagement;

public class Loading {

	public enum Scene
	{
		Wagon,
		Villa
	}
	public static Scene scene;
	public static int area;

	public static void Init(Scene scene, int area = 0) {
		Loading.scene = scene;
		Loading.area = area;
	}

	public static void Next(Scene scene, int area = 0) {
		// A wagon scene name gets the area's name, e.g. area 1 loads "Wagon_TOWN", as
		// Host.BuildScene parses it.
		SceneManager.LoadScene((scene == Scene.Wagon) ? scene + "_" + (Data.AreaData.eArea)area : scene.ToString());
	}
}
