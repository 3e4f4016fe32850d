// The start: the host's part (Unity's). Builds a scene, sends Awake, runs frames, loads the scene that
// Loading asks for, sends OnApplicationQuit.
using System;
using System.IO;
using UnityEngine;
using UnityEngine.SceneManagement;

public static class Host {

	public const float FRAME_TIME = 0.05f;
	public const string FIRST_SCENE = "Wagon_MOUNTAIN";
	private const int PLATE_COUNT = 3;
	private const int COLOR_PARTS = 5;
	// By territory id; the last two only in the villa.
	private static readonly Territory.Type[] SCENE_TERRITORIES = { Territory.Type.LightLower, Territory.Type.Outside, Territory.Type.WagonWindow,
		Territory.Type.WagonUpper, Territory.Type.Wagon, Territory.Type.Carry, Territory.Type.LightUpper, Territory.Type.VillaHouse, Territory.Type.VillaHouseFront };

	/// <summary>
	/// Expects two arguments: the folder to use as the persistent data path, which is created if
	/// absent, and the run length in whole seconds. The loop runs seconds / FRAME_TIME frames, so
	/// "10" gives 10 / 0.05 = 200 frames, and the limit is recomputed on each test.
	/// </summary>
	public static void Main(string[] args) {
		Application.persistentDataPath = args[0];
		Directory.CreateDirectory(args[0]);
		RegisterPrefabs();
		Manager manager = LoadScene(FIRST_SCENE);
		for (int frame = 0; frame < int.Parse(args[1]) / FRAME_TIME; frame++) {
			manager = Frame(manager);
		}
		// Goes to the manager of whatever scene is loaded after the last frame, which need not be
		// the first scene.
		manager.gameObject.SendMessage("OnApplicationQuit");
		Console.WriteLine(manager.name + ": wagon " + ((TerritoryWagon)manager.GetTerritory(Territory.Type.Wagon)).state + ", running time " + manager.data.running_time + " s");
	}

	/// <summary>
	/// Pairs the PresentBox path, the one PrefabData.Init loads, with a builder that makes a
	/// Furniture piece holding a child named "touch" with a TouchEvent, which
	/// Furniture.SetTouchCollider then finds.
	/// </summary>
	public static void RegisterPrefabs() {
		Resources.Register("Prefab/Common/PresentBox", () => {
			GameObject box = NewPiece(null, "PresentBox").gameObject;
			NewObject(box.transform, "touch").AddComponent<TouchEvent>();
			return box;
		});
	}

	public static Manager LoadScene(string scene_name) {
		// Clearing the request before building keeps Frame from loading the same scene again on
		// the next frame; Awake is sent only once the whole tree exists.
		SceneManager.next_scene = null;
		Manager manager = BuildScene(scene_name);
		manager.gameObject.SendMessage("Awake");
		return manager;
	}

	public static Manager Frame(Manager manager) {
		// A scene change asked for during one frame takes effect at the start of the next: the old
		// root is destroyed and the new one built and awakened before the step runs, so callers
		// must keep the returned manager.
		if (SceneManager.next_scene != null) {
			UnityEngine.Object.Destroy(manager.gameObject);
			manager = LoadScene(SceneManager.next_scene);
		}
		MonoBehaviour.Step(FRAME_TIME);
		return manager;
	}

	// A wagon scene is named "Wagon_" and its area; the villa scene shows the wagon beside the house.
	public static Manager BuildScene(string scene_name) {
		GameObject root = new GameObject(scene_name);
		root.AddComponent<TouchManager>();
		root.AddComponent<FixUI>();
		Manager manager = root.AddComponent<Manager>();
		bool villa = (scene_name == Loading.Scene.Villa.ToString());
		manager.scene_type = villa ? Manager.SceneType.Villa : Manager.SceneType.Store;
		if (!villa) {
			// The area is the text after the first underscore, e.g. "Wagon_TOWN" gives eArea.TOWN;
			// a suffix that names no member makes Enum.Parse throw.
			manager.area = Enum.Parse<Data.AreaData.eArea>(scene_name.Substring(scene_name.IndexOf('_') + 1));
		}
		// Territory ids are indexes into SCENE_TERRITORIES: a store gets the first seven, the
		// villa all nine, adding VillaHouse and VillaHouseFront.
		for (int id = 0; id < (villa ? 9 : 7); id++) {
			AddTerritory(manager, id, SCENE_TERRITORIES[id]);
		}
		// Only the town gets the fountain and the beds FlowerBed_1 to FlowerBed_14.
		if (manager.area == Data.AreaData.eArea.TOWN) {
			NewPiece(root.transform, "Fountain");
			for (int i = 1; i <= 14; i++) {
				NewPiece(root.transform, "FlowerBed_" + i);
			}
		}
		return manager;
	}

	// A field scene that the host opens over the store: its first territory is its default one.
	public static Field BuildField(Field.Type type) {
		GameObject root = new GameObject("Field_" + type);
		Field field = root.AddComponent<Field>();
		field.type = type;
		AddTerritory(field, 0, (type == Field.Type.Cooking) ? Territory.Type.WagonCooking : Territory.Type.Outside);
		// Sending Awake runs Field.Awake, which sets the scene type and data and registers the
		// field in UI.field.
		root.SendMessage("Awake");
		return field;
	}

	private static void AddTerritory(Manager manager, int id, Territory.Type type) {
		GameObject obj = NewObject(manager.transform, type.ToString());
		// The class follows enum order: Wagon up to WagonCooking become TerritoryWagon, VillaHouse
		// and VillaHouseFront become TerritoryVillaHouse, and the rest a plain Territory.
		Territory territory = (type <= Territory.Type.WagonCooking) ? obj.AddComponent<TerritoryWagon>()
			: (type <= Territory.Type.VillaHouseFront) ? obj.AddComponent<TerritoryVillaHouse>() : obj.AddComponent<Territory>();
		territory.id = id;
		territory.type = type;
		territory.outline = new Utils.Corner { min = new Vector2(-1f, -1.5f), max = new Vector2(1f, 1f) };
		// These five Parts_ children are what SetColor finds by index on the wagon and villa
		// territories.
		for (int i = 0; i < COLOR_PARTS; i++) {
			NewObject(territory.transform, "Parts_" + i).AddComponent<SpriteRenderer>();
		}
		if (territory is TerritoryWagon wagon) {
			// Each wagon territory holds three plates, each a child object with a Crepe.
			wagon.crepes = new Crepe[PLATE_COUNT];
			for (int i = 0; i < PLATE_COUNT; i++) {
				wagon.crepes[i] = NewObject(territory.transform, "Plate_" + i).AddComponent<Crepe>();
			}
		}
		manager.territories.Add(territory);
	}

	private static Furniture NewPiece(Transform parent, string piece_name) {
		GameObject piece = NewObject(parent, piece_name);
		piece.AddComponent<SpriteRenderer>();
		return piece.AddComponent<Furniture>();
	}

	private static GameObject NewObject(Transform parent, string object_name) {
		GameObject obj = new GameObject(object_name);
		obj.transform.SetParent(parent);
		return obj;
	}
}
