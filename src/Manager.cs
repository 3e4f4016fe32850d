/*
 * Sets up and runs one store (wagon), villa or field scene. Awake initializes the shared Data and
 * a fixed chain of subsystems. If the saved place does not match this scene, it hands off to
 * Loading and stops early; otherwise it restores territories, furniture, colors, dogs and
 * customers. Static methods send character, crepe and wagon requests either to the open Field
 * returned by UI.GetField() or to the static instance. Each frame it re-sorts drawing order and Z
 * depth and counts running seconds. Backgrounding records time, and the offline gap, bucketed by
 * GetDifftime, is replayed as simulated registration ticks on the next Init.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using System;
using UnityEngine.Events;

public class Manager : MonoBehaviour {

	public enum SceneType
	{
		/// <summary>
		/// With None at -1, Store, Field and Villa take the values 0, 1 and 2.
		/// </summary>
		None = -1,
		Store,
		Field,
		Villa,
		Max
	}
	/// <summary>
	/// Init and InitLoading branch on this value. Left at None, the Store- and Villa-only steps are
	/// skipped, and Init still overwrites the static instance.
	/// </summary>
	public SceneType scene_type = SceneType.None;

	[HideInInspector]
	public Data data;
	[HideInInspector]
	public ParttimeManager parttime_mg;
	[HideInInspector]
	public CustomerManager customer_mg;
	/// <summary>
	/// Set only by Init and only when scene_type is not Field. A field Manager therefore leaves the
	/// store or villa Manager as the one every static method reaches.
	/// </summary>
	private static Manager instance;
	public Data.AreaData.eArea area;
	public Data.eVillaType villa;
	public List<Territory> territories = new List<Territory>();
	/// <summary>
	/// Indexed by (int)Territory.Type and filled by SetTerritory. Any type with no territory in the
	/// scene reads as null.
	/// </summary>
	protected Territory[] territory_set = new Territory[32];
	[HideInInspector]
	public int base_order_in_layer = 10;
	/// <summary>
	/// Holds the sorting order reached after the last territory pass. PlayedCoinVideo uses it so
	/// the coin effect draws above every territory.
	/// </summary>
	[HideInInspector]
	public int last_order_in_layer;
	public Character main_dog;
	public List<Character> dogs = new List<Character>();
	public List<Character> customers = new List<Character>();
	private float elapsed_time = 0;
	/// <summary>
	/// Throttles SetOrderInLayer to at most one pass per 0.05 s of accumulated frame time.
	/// </summary>
	private float SORTING_LIMIT = 0.05f;
	public TouchManager tm;
	public List<Territory> after_move_territory;
	private bool running;
	/// <summary>
	/// These statics survive the scene reload that Loading.Next performs. diff_time carries the
	/// offline seconds from OnApplicationPause into the next Init. restart is true while catch-up
	/// and character restore run. first_time stays true until the first Init finishes.
	/// </summary>
	private static int diff_time = 0;
	private static bool restart;
	private static bool first_time = true;
	public Furniture required_shower;
	public Furniture required_bed;
	public AdManager ad;
	public Purchaser purchaser;
	private float running_elapsed_time;
	private int FOUNTAIN_FLOWER_MAX = 14;
	/// <summary>
	/// Recomputed in TouchPresentBox before the prompt is shown, then read again when the video
	/// reward is paid out.
	/// </summary>
	private static int PresentCoin = 200;

	private void Awake() {
		Init();
	}

	private void Init() {
		// Unloads unused assets before this scene's subsystems load their own.
		Resources.UnloadUnusedAssets();

		if(scene_type != SceneType.Field) { // フィールドから作成するときはインスタンスを上書きしない
			instance = this;
		}
		// Checked before Data.Init, so LoadData runs only when the shared Data did not exist yet,
		// such as on the first scene of the process, and not on later scene loads.
		bool already_init_data = Data.IsInitialized();
		data = Data.Init();
		data.SetRestrict();
		if (!already_init_data) {
			data.LoadData();
		} 
		// -1 means no main dog has been chosen. RestoreDogs indexes data.worker with main_id, so
		// it falls back to worker 0.
		if (data.main_id == -1) {
			data.main_id = 0;
		}

		Tutorial.Init(this);
		Sound.Init(data);
		ad = AdManager.Init(this);
		purchaser = Purchaser.Init(this);

		tm = GetComponent<TouchManager>();
		tm.Init();

		// True means a scene switch was requested. Init returns here, so layout, characters and
		// running are never set, Update skips sorting, and first_time stays true for the scene
		// that loads next.
		if (InitLoading()) return;
		PrefabData.Init();
		Boot.InitExteriorObj(data.no_ads);
		AdManager.LoadVideo();

		// 各 Manager 初期化
		customer_mg = CustomerManager.Init(this);
		parttime_mg = ParttimeManager.Init(this);
		GetComponent<FixUI>().Init();
		Price.Init();
		CameraObject.Init();
		MaterialData.Init();
		SpriteCharacter.Init();
		SpriteClothes.Init();
		SpriteCommon.Init();
		FurnitureData.Init();
		DateManager.Init(this);

		if (scene_type == SceneType.Store) {
			CrepeManager.Init(data, data.store_data[(int)area]);
		}
		LinkEvent.Init(data);
		Services.Init(this);

		Character.Init();
		UI.Init(this);
		UI.SetUIButton(UI.NoAds);
		data.CreateScrollData();
		// Must come before SetFountain, RestoreLayout, RestoreColor and RestoreDogs, because all
		// of them look territories up through GetTerritory.
		SetTerritory();
		// Sets the throttle counter to its limit so the first running Update sorts immediately.
		elapsed_time = SORTING_LIMIT;

		if(scene_type == SceneType.Store && area == Data.AreaData.eArea.TOWN) {
			SetFountain();
		}

		// A null layout means there is no saved layout, so the defaults are written once into data
		// before they are restored.
		if (data.layout_furniture_data == null) {
			SetDefaultFurniture();
		}
		RestoreLayout();
		RestoreColor();
		RestoreDogs();

		// ショバが開店ならキャラクターを作成
		if (Tutorial.IsAchieved(Data.MissionData.CategoryType.Lifework, 2)) {
			// Catch-up runs on the first Init, or when a resume stored at least 60 s. Example: a
			// cold start after two hours offline reads diff_time as 0, so GetDifftime gives 300
			// and 300 ticks are simulated. A resume has already stored 60, 180 or 300, and that
			// value is used directly. Otherwise only stock sales are collected for the five stores
			// with reg == 1.
			if (first_time || diff_time >= 60) {
				if(diff_time <= 0) {
					diff_time = GetDifftime();
				}
				ReStartApplication(diff_time);
				diff_time = 0;
				parttime_mg.SetAllWorkerStateNone(data.main_area);
			} else {
				for(int i = 0; i < 5; i++) {
					if(data.store_data[i].reg == 1) {
						ParttimeManager.GetStockSales((Data.AreaData.eArea)i);
					}
				}
			}
		}
		// Runs after any catch-up so the restored customers and workers reflect the simulated
		// ticks. It also clears restart.
		RestoreWagonCharacter();

		if(data.main_place == Data.ePlace.WORK_AREA) {
			Sound.PlayBgm(area, true);
		} else if(data.main_place == Data.ePlace.VILLA_AREA) {
			Sound.PlayBgm(villa, true);
		}
		Sound.SetBgmNormal();

		// ショバの初回登場
		if(first_time || data.store_data[(int)area].first_appearance == 1) {
			AppearanceWagon();
		}
		running = true;
		first_time = false;
	}

	/// <summary>
	/// Tells Loading which scene is current. If the saved place does not match, it ignores touch
	/// and requests the right scene. Example: a Store scene with area TOWN while data.main_area is
	/// MOUNTAIN loads the MOUNTAIN wagon and returns true. A Field scene with main_place WORK_AREA
	/// always redirects to the wagon.
	/// </summary>
	private bool InitLoading() {
		if(scene_type == SceneType.Store) {
			Loading.Init(Loading.Scene.Wagon, (int)area);
		} else if(scene_type == SceneType.Villa) {
			Loading.Init(Loading.Scene.Villa);
		}

		if(data.main_place == Data.ePlace.WORK_AREA) {
			if(scene_type != SceneType.Store || area != data.main_area) {
				tm.SetMode(TouchManager.Ignore);
				Loading.Next(Loading.Scene.Wagon, (int)data.main_area);
				return true;
			}
		} else if(data.main_place == Data.ePlace.VILLA_AREA) {
			if(scene_type != SceneType.Villa) {
				tm.SetMode(TouchManager.Ignore);
				Loading.Next(Loading.Scene.Villa);
				return true;
			}
		}
		return false;
	}

	/// <summary>
	/// Records the area and stores the place type that matches scene_type. For Field or None the
	/// saved place is left unchanged.
	/// </summary>
	private void SetStore(Data.AreaData.eArea area) {
		this.area = area;
		if(scene_type == SceneType.Store) {
			data.SetMainPlace(Data.ePlace.WORK_AREA);
		} else if(scene_type == SceneType.Villa) {
			data.SetMainPlace(Data.ePlace.VILLA_AREA);
		}
	}

	/// <summary>
	/// Re-initializes a dog that already exists, using its worker's saved clothes. Both its
	/// territory and its safety territory are reset to the default territory.
	/// </summary>
	private void SetDog(Character dog) {
		Data.Worker worker = data.worker[dog.id];
		dog.Init(this, Character.Type.Dog, dog.id, worker.clothes.head, worker.clothes.tops, worker.clothes.bottoms, false);
		dog.SetTerritory(GetDefaultTerritory());
		dog.SetSafetyTerritory(GetDefaultTerritory());
	}

	/// <summary>
	/// Adds the worker's head, tops and bottoms before SetGraphics so the first render includes the
	/// clothes. The dog is then placed by SetFirstPos.
	/// </summary>
	protected virtual Character CreateDog(int id) { // Control による Override あり
		Character new_dog = Character.Create(this, Character.Type.Dog, id);
		new_dog.AddClothesHead(data.worker[id].clothes.head);
		new_dog.AddClothesTops(data.worker[id].clothes.tops);
		new_dog.AddClothesBottoms(data.worker[id].clothes.bottoms);
		new_dog.SetGraphics();
		new_dog.SetTerritory(GetDefaultTerritory());
		SetFirstPos(new_dog);
		return new_dog;
	}

	/// <summary>
	/// Creates the main dog plus one dog per visit_parttimer id of the current area. Dogs whose
	/// worker is in the villa are still created and added to dogs, only disabled, so lookups by id
	/// keep finding them.
	/// </summary>
	protected virtual void RestoreDogs() { // Control による Override あり
		main_dog = CreateDog(data.main_id);
		// The main dog is kept in main_dog, not in dogs, so _getCharacter and RemoveCharacter
		// never find it.
		main_dog.name = "main_" + main_dog.name;
		for (int i = 0; i < data.store_data[(int)area].visit_parttimer.Count; i++) {
			Character dog = CreateDog(data.store_data[(int)area].visit_parttimer[i]);
			if(data.worker[dog.id].place == Data.ePlace.VILLA_AREA) {
				dog.SetEnabled(false);
			} 
			dogs.Add(dog);
		}
	}

	/// <summary>
	/// Places the dog at a safe point inside its territory's outline when GetSafetyPoint finds one.
	/// Otherwise the dog walks in along the appear route.
	/// </summary>
	public void SetFirstPos(Character dog) {
		Utils.Corner outline = dog.territory.OutlineTerritory();
		Vector2 pos = Vector2.zero;
		if (dog.GetSafetyPoint(outline, 10, ref pos)) {
			Utils.SetPosition(dog.transform, pos);
		} else {
			SetAppearRoute(dog);
		}
	}

	/// <summary>
	/// Starts the dog at the Flyers purpose position, then sets Wagon as its purpose so it heads to
	/// the wagon.
	/// </summary>
	protected virtual void SetAppearRoute(Character dog) {
		dog.SetPurposePos(Target.Purpose.Flyers, Route.SpecificID.None);
		dog.SetPurpose(Target.Purpose.Wagon, Route.SpecificID.None, false);
	}

	/// <summary>
	/// Reads up to 50 layout slots: per area in the work area, otherwise the villa layout. Empty
	/// slots return null and are skipped.
	/// </summary>
	private void RestoreLayout() {
		for (int i = 0; i < 50; i++) {
			Data.LayoutInfo info = null;
			if(data.main_place == Data.ePlace.WORK_AREA) {
				info = data.GetFurnitureLayoutData(area, i);
			} else {
				info = data.GetFurnitureLayoutData(i);
			}
			if (info != null) {
				Furniture.Create(this, info.type, info.id, info.dir, info.pos, info.territory_id, info.unique_id, info.reference_unique_id, false);
			}
		}
		// Links furniture to the piece it references only after every slot is created, because the
		// referenced piece may sit in a later slot. The search covers only the same territory, and
		// a missing match or no fitting spot leaves the piece unlinked.
		foreach (Territory territory in territories) {
			foreach (Furniture furniture in territory.furnitures) {
				if (furniture.reference_unique_id != -1) {
					Furniture reference = territory.furnitures.Find(other => other.unique_id == furniture.reference_unique_id);
					if(reference != null) { 
						Furniture.Spot reference_spot = furniture.GetFitInSpot(reference);
						if (reference_spot != null) {
							furniture.PutSpot(reference_spot);
						}
					}
				}
			}
		}
	}

	/// <summary>
	/// Builds empty layouts with 50 slots for each of the five areas, or for one villa, listing
	/// every slot id in unreg_unique_id. Only MOUNTAIN gets default pieces, each taking its id from
	/// GetUniqueId: five interior pieces in territory 4 and three lights in territory 0.
	/// </summary>
	private void SetDefaultFurniture() {
		data.layout_furniture_data = new Data.LayoutFurnitureData();
		if(data.main_place == Data.ePlace.WORK_AREA) {
			for (int i = 0; i < 5; i++) {
				data.layout_furniture_data.areas[i] = new Data.LayoutAreaInfo();
				for (int j = 0; j < 50; j++) {
					data.layout_furniture_data.areas[i].info[j] = new Data.LayoutInfo();
					data.layout_furniture_data.areas[i].unreg_unique_id.Add(j);
				}
			}
			if (area == Data.AreaData.eArea.MOUNTAIN) {
                int id = data.layout_furniture_data.GetUniqueId(area);
                data.layout_furniture_data.areas[(int)area].info[id] = new Data.LayoutInfo(id, Furniture.Type.Chair, 1, Entity.Dir.Down, new Vector2(0.19f, 0.78f), 4, -1);
                id = data.layout_furniture_data.GetUniqueId(area);
                data.layout_furniture_data.areas[(int)area].info[id] = new Data.LayoutInfo(id, Furniture.Type.Carpet, 0, Entity.Dir.Down, new Vector2(0.15f, 0.23f), 4, -1);
                id = data.layout_furniture_data.GetUniqueId(area);
                data.layout_furniture_data.areas[(int)area].info[id] = new Data.LayoutInfo(id, Furniture.Type.Bed, 0, Entity.Dir.Left, new Vector2(-0.09f, -0.23f), 4, -1);
                id = data.layout_furniture_data.GetUniqueId(area);
                data.layout_furniture_data.areas[(int)area].info[id] = new Data.LayoutInfo(id, Furniture.Type.Fridge, 1, Entity.Dir.Down, new Vector2(-0.18f, 0.81f), 4, -1);
                id = data.layout_furniture_data.GetUniqueId(area);
                data.layout_furniture_data.areas[(int)area].info[id] = new Data.LayoutInfo(id, Furniture.Type.Shower, 0, Entity.Dir.Down, new Vector2(0.28f, -0.24f), 4, -1);

				// デフォルトの電灯
                id = data.layout_furniture_data.GetUniqueId(area);
                data.layout_furniture_data.areas[(int)area].info[id] = new Data.LayoutInfo(id, Furniture.Type.Light, 0, Entity.Dir.Down, new Vector2(-0.68f, -1.25f), 0, -1);
                id = data.layout_furniture_data.GetUniqueId(area);
                data.layout_furniture_data.areas[(int)area].info[id] = new Data.LayoutInfo(id, Furniture.Type.Light, 0, Entity.Dir.Down, new Vector2(-0.55f, 0.78f), 0, -1);
                id = data.layout_furniture_data.GetUniqueId(area);
                data.layout_furniture_data.areas[(int)area].info[id] = new Data.LayoutInfo(id, Furniture.Type.Light, 0, Entity.Dir.Down, new Vector2(0.75f, -1.26f), 0, -1);
			} 
		} else {
			for (int i = 0; i < 1; i++) {
				data.layout_furniture_data.villas[i] = new Data.LayoutAreaInfo();
				for (int j = 0; j < 50; j++) {
					data.layout_furniture_data.villas[i].info[j] = new Data.LayoutInfo();
					data.layout_furniture_data.villas[i].unreg_unique_id.Add(j);
				}
			}
		}
	}

	/// <summary>
	/// Looks for children named by the type string plus "_0", "_1" and so on, up to "_9", and stops
	/// at the first name that is missing. An inactive child is skipped without ending the search.
	/// </summary>
	protected void SetFurniture(Furniture.Type type, bool spot_enabled, bool region_enabled, Territory territory) {
		for (int i = 0; i < 10 ; i++) {
			Transform trans = transform.Find(Converter.FurnitureStr(type) + "_" + i);
			if (trans == null) {
				break;
			}
			Furniture furniture = trans.GetComponent<Furniture>();
			if(furniture.gameObject.activeSelf) {
				SetFurniture(furniture, spot_enabled, region_enabled, territory);
			}
		}
	}
	/// <summary>
	/// Runs the full setup on a furniture object already in the scene, calling Init before the
	/// region, territory, route, enable flags and touch collider are applied.
	/// </summary>
	protected void SetFurniture(Furniture furniture, bool spot_enabled, bool region_enabled, Territory territory, bool init_spots = true) {
		furniture.Init(this, furniture.type, furniture.id);
		furniture.SetSortList();
		furniture.SetRegion(init_spots);
		furniture.SetTerritory(territory);
		furniture.SetRoute();
		furniture.SetSpotEnabled(spot_enabled);
		furniture.SetRegionEnabled(region_enabled);
		furniture.SetTouchCollider();
	}

	/// <summary>
	/// Applies all five saved color parts of the current store. Villa colors are not restored here.
	/// </summary>
	private void RestoreColor() {
		if(data.main_place == Data.ePlace.WORK_AREA) {
			for (int parts = 0; parts < 5; parts++) {
				ChangeColor(parts, data.store_data[(int)area].color[parts]);
			}
		}
	}

	/// <summary>
	/// The same part color goes to every layer of the building so they match: three wagon
	/// territories in the work area, or the house and its front in the villa. Each of these
	/// territories must exist in the scene.
	/// </summary>
	public void ChangeColor(int parts, Color color) {
		if(data.main_place == Data.ePlace.WORK_AREA) {
			((TerritoryWagon)GetTerritory(Territory.Type.Wagon)).SetColor((Data.StoreData.WagonColorParts)parts, color);
			((TerritoryWagon)GetTerritory(Territory.Type.WagonWindow)).SetColor((Data.StoreData.WagonColorParts)parts, color);
			((TerritoryWagon)GetTerritory(Territory.Type.WagonUpper)).SetColor((Data.StoreData.WagonColorParts)parts, color);
		} else {
			((TerritoryVillaHouse)GetTerritory(Territory.Type.VillaHouse)).SetColor((Data.VillaData.ColorParts)parts, color);
			((TerritoryVillaHouse)GetTerritory(Territory.Type.VillaHouseFront)).SetColor((Data.VillaData.ColorParts)parts, color);
		}
	}

	/// <summary>
	/// Holds one list per territory index, filled by AddPostOrderInLayer. It is indexed by position
	/// in the sorted territories list, so a target id must be a valid position there.
	/// </summary>
	private List<Territory>[] post_set_territory;
	/// <summary>
	/// Sorts territories by id so sorting order follows id. Every territory is initialized and
	/// registered in territory_set before any SpreadRoute call. after_move_territory then drops
	/// Carry, LightLower and LightUpper; removing a type that is absent does nothing.
	/// </summary>
	protected void SetTerritory() {
		post_set_territory = new List<Territory>[territories.Count];
		for(int i = 0; i < post_set_territory.Length; i++) {
			post_set_territory[i] = new List<Territory>();
		}

		territories.Sort(delegate (Territory a, Territory b) {
			return (a.id - b.id);
		});
		foreach (Territory territory in territories) {
			territory.Init(this);
			territory_set[(int)territory.type] = territory;
		}
		foreach (Territory territory in territories) {
			territory.SpreadRoute();
		}
		after_move_territory = new List<Territory>(territories);
		after_move_territory.Remove(GetTerritory(Territory.Type.Carry));
		after_move_territory.Remove(GetTerritory(Territory.Type.LightLower));
		after_move_territory.Remove(GetTerritory(Territory.Type.LightUpper));
	}

	/// <summary>
	/// Sorting runs only while running is true; counting time and the back key are checked every
	/// frame.
	/// </summary>
	void Update() { // メインループ
		if (running) {
			SetOrderInLayer();
			SetPositionZ();
		}
		SetRunningTime();
		BackKey();
	}

	/// <summary>
	/// Adds one second each time the accumulator reaches 1 s, then resets it to 0. Example: frames
	/// summing to 1.03 s add one second and drop the 0.03 s, and a single 3 s frame also adds only
	/// one.
	/// </summary>
	void SetRunningTime() {
		running_elapsed_time += Time.deltaTime;
		if(running_elapsed_time >= 1.0f) {
			data.SetRunningTime(data.running_time + 1);
			running_elapsed_time = 0f;
		}
	}

	protected void BackKey() {
		// Only on Android: releasing Escape, or holding Menu, quits the app.
		if (Application.platform == RuntimePlatform.Android) {
			if (Input.GetKeyUp(KeyCode.Escape)
			 || Input.GetKey(KeyCode.Menu)
			) {
				Application.Quit();
			}
		}
	}

	/// <summary>
	/// Sets up the fountain and the children FlowerBed_1 to FlowerBed_14 in the Outside territory,
	/// each with spots disabled and region enabled. Every one of these children must exist.
	/// </summary>
	private void SetFountain() {
		Transform fountain_transform = transform.Find("Fountain");
		Furniture fountain = fountain_transform.GetComponent<Furniture>();
		SetFurniture(fountain, false, true, GetTerritory(Territory.Type.Outside));
		for(int i = 0; i < FOUNTAIN_FLOWER_MAX; i++) {
			fountain_transform = transform.Find("FlowerBed_" + (i + 1));
			fountain = fountain_transform.GetComponent<Furniture>();
			SetFurniture(fountain, false, true, GetTerritory(Territory.Type.Outside));
		}
	}

	public static Manager GetSceneManager() {
		return instance;
	}

	/// <summary>
	/// True only in a Store scene in MOUNTAIN or TOWN while the wagon's state is not Running.
	/// </summary>
	public static bool IsWagonAppearance() {
		if(instance != null && instance.scene_type == SceneType.Store) {
			if(instance.area == Data.AreaData.eArea.MOUNTAIN || instance.area == Data.AreaData.eArea.TOWN) {
				return (((TerritoryWagon)instance.GetTerritory(Territory.Type.Wagon)).state != TerritoryWagon.State.Running);
			}
		}
		return false;
	}
	/// <summary>
	/// With a Cooking, Flyers or harvest field open, the character is created in that field and
	/// masked for it; any other field type returns null. With no field open, an existing dog with
	/// the same type and id is reused, or a new one is created and added to dogs.
	/// </summary>
	public static Character AddCharacter(Character.Type type, int id, Target.Purpose purpose) {
		Character character = null;
		if(instance != null) {
			Field field = UI.GetField();
			if (field != null) {
				if(field.type == Field.Type.Cooking) {
					character = field._addCharacter(type, id, purpose);
					character.FieldCookingMask();
				} else if (field.type == Field.Type.Flyers) {
					character = field._addCharacter(type, id, purpose);
					character.FieldMask();
				} else if(field.type >= Field.Type.HarvestStrawberry && field.type <= Field.Type.HarvestMushroom) {
					character = field._addCharacter(type, id, purpose);
					character.FieldMask();
				}
			} else {
				character = instance._getCharacter(type, id);
				if (character == null) {
					character = instance._addCharacter(type, id, purpose);
					instance.dogs.Add(character);
				}
			}
		}
		return character;
	}

	public static Character AddCharacter(int customer_id, Character.Type type, int id, Clothes.Set clothes, Target.Purpose purpose) {
		Character character = null;
		if(instance != null) {
			Field field = UI.GetField();
			Data.StoreData.Customer customer = CustomerManager.GetCustomer(instance.data.main_area, customer_id);
			// Goes to the cooking field only when the customer's state is at or past both Eating
			// and ReadyLeave. Otherwise the customer joins the main scene and is added to
			// customers only once.
			if(field != null && field.type == Field.Type.Cooking && customer.state >= Data.StoreData.Customer.State.Eating && customer.state >= Data.StoreData.Customer.State.ReadyLeave) {
				character = field._addCharacter(customer_id, type, id, clothes, purpose);
				character.FieldMask();
			} else {
				character = instance._addCharacter(customer_id, type, id, clothes, purpose);
				if (!instance.customers.Contains(character)) {
					instance.customers.Add(character);
				}
			}
		}
		return character;
	}

	/// <summary>
	/// Searches the open field first, then falls back to the main scene's dogs.
	/// </summary>
	public static Character GetCharacter(Character.Type type, int id) {
		Character character = null;
		if(instance != null) {
			Field field = UI.GetField();
			if (field != null) {
				character = field._getCharacter(type, id);
			}
			if (character == null) {
				character = instance._getCharacter(type, id);
			}
		}
		return character;
	}

	public static Character GetCharacter(int customer_id) {
		Character character = null;
		if(instance != null) {
			Field field = UI.GetField();
			if (field != null) {
				character = field._getCharacter(customer_id);
			}
			if (character == null) {
				character = instance._getCharacter(customer_id);
			}
		}
		return character;
	}


	/// <summary>
	/// Returns the existing dog if one matches. A newly created character is not added to dogs
	/// here; the static AddCharacter does that.
	/// </summary>
	public virtual Character _addCharacter(Character.Type type, int id, Target.Purpose purpose) { // Control による Override あり
		Character character = _getCharacter(type, id);
		if (character == null) {
			character = Character.Create(this, type, id);
			character.SetTerritory(GetDefaultTerritory());
			character.SetPurposePos(purpose, Route.SpecificID.None);
			character.SetGraphics();
		}
		return character;
	}

	/// <summary>
	/// Same contract as the dog version, keyed by customer_id. Clothes are added before
	/// SetGraphics, and the caller adds the result to customers.
	/// </summary>
	public virtual Character _addCharacter(int customer_id, Character.Type type, int id, Clothes.Set clothes, Target.Purpose purpose) { 
		Character character = _getCharacter(customer_id);
		if (character == null) {
			character = Character.Create(this, type, id);
			character.SetCustomerId(customer_id);
			character.SetTerritory(GetDefaultTerritory());
			character.SetPurposePos(purpose, Route.SpecificID.None);
			character.AddClothesHead(clothes.head);
			character.AddClothesTops(clothes.tops);
			character.AddClothesBottoms(clothes.bottoms);
			character.SetGraphics();
		}
		return character;
	}

	/// <summary>
	/// Matches by id alone, whatever the type. The character is detached from speech, the list, its
	/// furniture and its territory before its GameObject is destroyed.
	/// </summary>
	public void RemoveCharacter(int id) {
		Character c = dogs.Find(a=> a.id == id);
		if(c != null) {
			c.RemoveSpeech();
			dogs.Remove(c);
			c.ReleaseFurniture();
			c.territory.RemoveCharacter(c);
			GameObject.Destroy(c.gameObject);
		}
	}

	public void RemoveCustomer(int customer_id) {
		Character c = customers.Find(a=> a.customer_id == customer_id);
		if(c != null) {
			c.RemoveSpeech();
			customers.Remove(c);
			c.ReleaseFurniture();
			c.territory.RemoveCharacter(c);
			GameObject.Destroy(c.gameObject);
		}
	}

	/// <summary>
	/// Searches dogs only, so the main dog is never matched.
	/// </summary>
	public Character _getCharacter(Character.Type type, int id) {
		return dogs.Find(a=> a.type == type && a.id == id);
	}
	public Character _getCharacter(int customer_id) {
		return customers.Find(a=> a.customer_id == customer_id);
	}

	/// <summary>
	/// In a cooking field the crepes live on that field's WagonCooking territory instead of the
	/// scene wagon. The as-cast yields null for any other territory type, and every crepe method
	/// skips its work on null.
	/// </summary>
	private static TerritoryWagon GetWagon() {
		if(instance != null) {
			Field field = UI.GetField();
			if(field != null && field.type == Field.Type.Cooking) {
				return (field.GetTerritory(Territory.Type.WagonCooking) as TerritoryWagon);
			} else {
				return (instance.GetTerritory(Territory.Type.Wagon) as TerritoryWagon);
			}
		}
		return null;
	}

	/// <summary>
	/// Only MOUNTAIN and TOWN have a wagon whose furniture is toggled. In other areas nothing
	/// changes.
	/// </summary>
	public void SetVisibilityFurniture(bool visibility) {
		Territory territory = null;
		if (area == Data.AreaData.eArea.MOUNTAIN || area == Data.AreaData.eArea.TOWN) {
			territory = GetTerritory(Territory.Type.Wagon);
		}
		if (territory != null) {
			for (int i = 0; i < territory.furnitures.Count; i++) {
				territory.furnitures[i].SetVisibility(visibility);
			}
		}
	}

	/// <summary>
	/// Hides the wagon's furniture and ignores touch while the wagon, window and upper layers begin
	/// their first appearance.
	/// </summary>
	private void AppearanceWagon() {
		SetVisibilityFurniture(false);
		tm.SetMode(TouchManager.Ignore);
		((TerritoryWagon)GetTerritory(Territory.Type.Wagon)).SetFirstAppearance();
		((TerritoryWagon)GetTerritory(Territory.Type.WagonWindow)).SetFirstAppearance();
		((TerritoryWagon)GetTerritory(Territory.Type.WagonUpper)).SetFirstAppearance();
	}
		
	private void NotificationWagonState(TerritoryWagon.State state) {
		// 現状、AppearanceWagonから出現させているため通知は不要と判断
		switch (state) {
		case TerritoryWagon.State.Appearance:
			break;
		case TerritoryWagon.State.Arrival:
			break;
		case TerritoryWagon.State.PreOpen:
			break;
		case TerritoryWagon.State.Open:
			break;
		case TerritoryWagon.State.PostOpen:
			break;
		}
	}

	/// <summary>
	/// plate_id indexes wagon.crepes directly and is used without a bounds check.
	/// </summary>
	public static void BakingCrepe(int plate_id, int timer) {
		TerritoryWagon wagon = GetWagon();
		if(wagon != null) {
			wagon.crepes[plate_id].Baking(timer);
		}
	}
	public static void BakedCrepe(int plate_id, long baked_time) {
		TerritoryWagon wagon = GetWagon();
		if(wagon != null) {
			wagon.crepes[plate_id].Baked(baked_time);
		}
	}
	public static void CompleteCrepe(int plate_id, Data.eFoodType food_type) {
		TerritoryWagon wagon = GetWagon();
		if(wagon != null) {
			wagon.crepes[plate_id].Complete(food_type);
		}
	}
	public static void BurntCrepe(int plate_id) {
		TerritoryWagon wagon = GetWagon();
		if(wagon != null) {
			wagon.crepes[plate_id].Burnt();
		}
	}
	public static void TrashCrepe(int plate_id, Character.Type type, int id) {
		TerritoryWagon wagon = GetWagon();
		if(wagon != null) {
			// The chef comes from GetCharacter, so a field character takes priority. A null result
			// is passed to MoveToTrash as is.
			Character chef = GetCharacter(type, id);
			wagon.crepes[plate_id].MoveToTrash(chef);
		}
	}
	public static void GiftCrepe(int plate_id, Character.Type type, int id, int customer_id) {
		TerritoryWagon wagon = GetWagon();
		if(wagon != null) {
			Character customer = GetCharacter(customer_id);
			Character chef = GetCharacter(type, id);
			wagon.crepes[plate_id].MoveToCustomer(chef, customer);
		}
	}

	public Territory GetTerritory(Territory.Type type) {
		return territory_set[(int)type];
	}

	/// <summary>
	/// Overriding this changes where new dogs, customers and added characters start.
	/// </summary>
	public virtual Territory GetDefaultTerritory() { // Control による Override あり
		return GetTerritory(Territory.Type.Wagon);
	}

	public void AddPostOrderInLayer(int target_territory_id, Territory territory) {
		post_set_territory[target_territory_id].Add(territory);
	}

	/// <summary>
	/// Chains one running sorting value through the territories in id order. After each territory
	/// come the territories registered for its index through AddPostOrderInLayer. Example: the
	/// value starts at 10, territory 0 returns the next free value, and its post territories
	/// continue from there. Speech bubbles are sorted after last_order_in_layer is recorded, so
	/// they draw above everything else.
	/// </summary>
	protected void SetOrderInLayer() {
		elapsed_time += Time.deltaTime;
		if (elapsed_time >= SORTING_LIMIT) {
			int value = base_order_in_layer;
			for (int i = 0; i < territories.Count; i++) {
				value = territories[i].SetOrderInLayer(value); // ショバ
				foreach(Territory territory in post_set_territory[i]) {
					value = territory.SetPostOrderInLayer(territories[i], value);
				}
			}
			last_order_in_layer = value;

			// 吹き出しのソート
			elapsed_time = 0;
			foreach (Speech speech in speeches) {
				value = speech.SetOrderInLayer(value);
			}
		}
	}

	/// <summary>
	/// Runs every running frame and orders the main dog, dogs and customers with Character.yComper.
	/// The first character gets Z -0.01 and each next one 0.01 lower, so three characters get
	/// -0.01, -0.02 and -0.03.
	/// </summary>
	protected void SetPositionZ() {
		List<Character> sort_list = new List<Character>();
		float depth = -0.01f;
		sort_list.Add(main_dog);
		sort_list.AddRange(dogs);
		sort_list.AddRange(customers);
		sort_list.Sort(new Character.yComper());
		foreach (Character c in sort_list) {
			Transform tr = c.transform;
			Utils.SetPosition(tr, new Vector3(tr.localPosition.x, tr.localPosition.y, depth));
			depth += -0.01f;
		}
	}

	public List<Territory> GetTerritoryList() {
		return after_move_territory;
	}

	public static bool IsCurrentWagon(Data.AreaData.eArea area) {
		return (instance != null && instance.area == area);
	}

	/// <summary>
	/// In a villa scene, the worker counts when their saved place is the villa. In the main area,
	/// the worker's dog must exist in dogs with a state other than None, and neither branch falls
	/// through to the field check. Otherwise an open harvest field counts a worker whose state
	/// matches its crop. instance must not be null.
	/// </summary>
	public static bool IsCurrent(Data.AreaData.eArea area, int worker_id) {
		if(instance.scene_type == SceneType.Villa) {
			return (instance.data.worker[worker_id].place == Data.ePlace.VILLA_AREA);
		} else if(instance.data.main_area == area) {
			Character d = instance._getCharacter(Character.Type.Dog, worker_id);
			return (d != null && d.state != Character.State.None);
		}

		Field field = UI.GetField();
		if (field != null) {
			ParttimeManager.eState state = instance.data.worker[worker_id].state;
			if (field.type == Field.Type.HarvestStrawberry && Common.IsHarvestStrawberry(state)
			 || field.type == Field.Type.HarvestBanana && Common.IsHarvestBanana(state)
			 || field.type == Field.Type.HarvestGrape && Common.IsHarvestGrape(state)
			 || field.type == Field.Type.HarvestFish && Common.IsHarvestFish(state)
			 || field.type == Field.Type.HarvestMushroom && Common.IsHarvestMushroom(state)
			) {
				return true;
			}
		}
		return false;
	}

	public static void Pause() {
		if(instance != null) {
			instance.running = false;
			// Marks the scene as not running so Update skips sorting until Resume.
			instance.pause_time = DateTime.Now.Ticks; // 1秒 = 10000000 Tick
		}
	}

	public static void Resume() {
		if(instance != null) {
			long now = DateTime.Now.Ticks;
			// Integer division drops the partial second. Example: 25,000,000 ticks give 2. The
			// callbacks are iterated with foreach, so a callback must not add or remove resume
			// callbacks while it runs.
			int diff = (int)((now - instance.pause_time) / TimeSpan.TicksPerSecond); // 秒へ変換
			foreach(UnityAction<int> callback in instance.resume_callback) {
				callback(diff);	
			}
			instance.running = true;
		}
	}

	private List<UnityAction<int>> resume_callback = new List<UnityAction<int>>();
	/// <summary>
	/// Both methods use instance without a null check, so they need a live Manager.
	/// </summary>
	public static void AddResumeCallback(UnityAction<int> callback) {
		instance.resume_callback.Add(callback);
	}
	public static void RemoveResumeCallback(UnityAction<int> callback) {
		instance.resume_callback.Remove(callback);
	}

	// iOSはWebViewを使用しているためここを呼び出す
	public void bannerAdLoaded(string str) {
		Utils.Log("[Shibainu] bannerAdLoaded: " + str);
		string[] str_pos = str.Split(' ');
		UI.SetUIButton(new Vector2(float.Parse(str_pos[0]), float.Parse(str_pos[1])));
	}

	private void OnApplicationQuit() {
		Utils.Log("[QUIT]");
		// The system time is stored before saving so the next launch can measure the offline gap.
		data.SetSystemTime();
		data.Save();
	}

	private long pause_time;
	private bool was_paused;
	private void OnApplicationPause(bool pauseStatus) {
		if(pauseStatus == true) { // バックグラウンドへ
			Utils.Log("[PAUSE]");
			data.SetSystemTime();
			data.Save();
			// Resets restart in case the scene is backgrounded while it is set.
			restart = false;
			was_paused = true;
		} else {
			// was_paused keeps a resume that had no preceding background transition from
			// running the catch-up.
			if(Tutorial.IsAchieved(Data.MissionData.CategoryType.Lifework, 2) && was_paused) { // 3章クリア後であること
				// GetDifftime returns 0, 60, 180 or 300, so the check below is true whenever any
				// time is to be simulated. The wagon scene for main_area then reloads, and its
				// Init replays diff_time.
				diff_time = GetDifftime();
				Utils.Log("[PLAY] 差分" + diff_time);
				if(diff_time >= 60) {
					tm.SetMode(TouchManager.Ignore);
					Loading.Next(Loading.Scene.Wagon, (int)data.main_area);
				}
				was_paused = false;
			}
		}
	}

	/// <summary>
	/// Clears data.main_area for the duration of the simulated ticks and restores it afterwards.
	/// Example: time 180 calls each registration check 180 times, then collects stock sales for
	/// every store with reg == 1. restart stays true until RestoreWagonCharacter.
	/// </summary>
	private void ReStartApplication(int time) {
		restart = true;
		Data.AreaData.eArea main_area = data.main_area;
		data.main_area = Data.AreaData.eArea.NONE;
		for(int i = 0; i < time; i++) {
			customer_mg.CheckCustomerReg();
			parttime_mg.CheckParttimerReg();
		}
		for(int i = 0; i < 5; i++) {
			if(data.store_data[i].reg == 1) {
				ParttimeManager.GetStockSales((Data.AreaData.eArea)i);
			}
		}
		data.main_area = main_area;
	}

	private void RestoreWagonCharacter() {
		customer_mg.RestoreCustomerFromList();
		parttime_mg.RestoreWorkerFromState();
		restart = false;
	}

	private void WorkerWagonStart() {
		parttime_mg.SetAllWorkerStateNone(data.main_area);
	}

	public static bool IsRestart() {
		return restart;
	}

	public static bool IsRunning() {
		return (instance != null && instance.running);
	}

	/// <summary>
	/// Buckets the offline seconds into a capped number of catch-up ticks. Example: 45 gives 0, 300
	/// gives 60, 1200 gives 180, and 7200 gives 300.
	/// </summary>
	private int GetDifftime() {
		int time = data.GetSystemDiffTime();
		if (time < 60) {
			time = 0; // 分離なし
		} else if (time >= 60 && time < 600) { // 10分未満
			time = 60; // 1分進む
		} else if (time >= 600 && time < 3600) { // 1時間未満
			time = 180; // 3分進む
		} else { // 1時間以上
			time = 300; // 5分進む
		}
		return time;
	}

	private Furniture present;
	private Coroutine present_routine;
	/// <summary>
	/// Only one box exists at a time; the call does nothing while one is present. It loads the
	/// prefab, sets it up like placed furniture, wires its touch handler, and starts a 60 s removal
	/// timer.
	/// </summary>
	public void SetPresentBox(Vector2 pos, Territory territory) {
		if(present == null) {
			present = Utils.Load("Prefab/Common/PresentBox", transform).GetComponent<Furniture>();
			Utils.SetPosition(present.transform, pos);
			present.Init(this, present.type, present.id);
			present.SetSortList();
			present.SetRegion(true);
			present.SetTerritory(territory);
			present.SetRegionEnabled(true);
			TouchEvent touch = present.transform.Find("touch").GetComponent<TouchEvent>();
			present.touch = touch;
			touch.ClickUp.AddListener(() => { TouchPresentBox(); });

			if(present_routine != null) {
				StopCoroutine(present_routine);
			}
			present_routine = StartCoroutine(RemovePresentBox());
		}
	}

	/// <summary>
	/// The reward is 200 coins plus 100 per store with reg == 1, so two registered stores give 400.
	/// The game pauses until CoinVideoOK or CoinVideoCancel resumes it.
	/// </summary>
	private void TouchPresentBox() {
		DestroyPresentBox();
		if(present_routine != null) {
			StopCoroutine(present_routine);
		}
		PresentCoin = 200;
		for(int i = 0; i < data.store_data.Length; i++) {
			if(data.store_data[i].reg == 1) {
				PresentCoin += 100;
			}
		}
		prompt = new Common.UICoinPresent(this, PresentCoin);
		Pause();
	}

	private void DestroyPresentBox() {
		if(present != null) {
			present.Destroy();
			present = null;
		}
	}

	public bool HasPresentBox() {
		return (present != null);
	}

	/// <summary>
	/// Removes an untouched box after 60 s and forgets the coroutine handle.
	/// </summary>
	private IEnumerator RemovePresentBox() {
		yield return new WaitForSeconds(60);
		DestroyPresentBox();
		present_routine = null;
	}

	private Common.UICoinPresent prompt;
	/// <summary>
	/// Resumes and closes the prompt before the video plays. Coins are granted only in
	/// PlayedCoinVideo.
	/// </summary>
	public void CoinVideoOK() {
		Resume();
		if(prompt != null) {
			prompt.Remove(this);
		}
		AdManager.PlayVideo(PlayedCoinVideo, PlayCoinVideoFailed);			
	}
	public void CoinVideoCancel() {
		Resume();
		if(prompt != null) {
			prompt.Remove(this);
		}
	}

	/// <summary>
	/// Adds PresentCoin to the saved coin count and saves at once. It then plays the coin effect at
	/// last_order_in_layer and preloads the next video.
	/// </summary>
	private void PlayedCoinVideo() {
		main_dog.SetThanksSpeech();
		data.SetCoinCount(data.coin + PresentCoin);
		data.Save();
		Effect e = Effect.Coin(PresentCoin, 10, main_dog.transform.localPosition, UI.GetUICoin(), Color.white);
		e.SetLayer(LayerMask.NameToLayer("Default"));
		e.SetOrderInLayer(last_order_in_layer);
		e.AddFinishCallback(() => { UICoin.FinishedEffectCoin(PresentCoin); });
		AdManager.LoadVideo();
	}
	private void PlayCoinVideoFailed() {
		Utils.Log("Coin PlayVideoFailed");
		AdManager.LoadVideo();
	}


	/// <summary>
	/// Sorted after the territories in SetOrderInLayer, so bubbles draw on top.
	/// </summary>
	private List<Speech> speeches = new List<Speech>();
	public void AddSpeech(Speech speech) {
		speeches.Add(speech);
	}
	public void RemoveSpeech(Speech speech) {
		speeches.Remove(speech);
	}

	/// <summary>
	/// Only Shower and Bed are stored, and a later call replaces the earlier piece. Any other type
	/// is ignored.
	/// </summary>
	public void SetRequiredFurniture(Furniture furniture) {
		if (furniture.type == Furniture.Type.Shower) {
			required_shower = furniture;
		} else if (furniture.type == Furniture.Type.Bed) {
			required_bed = furniture;
		}
	}

	public Furniture RequiredFurniture(Furniture.Type type) {
		return (type == Furniture.Type.Shower) ? required_shower : (type == Furniture.Type.Bed) ? required_bed : null;
	}

	/// <summary>
	/// Shown only while purchase[0] is 0. It passes WebMediator the screen Y of a point just below
	/// the coin UI and of a point in this Manager's space, which bound the ad vertically.
	/// </summary>
	public void ShowNativeAds() {
		if(data.purchase[0] == 0) {
			Vector2 min = Camera.main.WorldToScreenPoint(UI.GetUICoin().transform.TransformPoint(new Vector2(0f, -0.06f)));
			Vector2 max = Camera.main.WorldToScreenPoint(transform.TransformPoint(new Vector2(0f, 0.77f)));

			WebMediator.ShowNative(min.y, max.y);
		}
	}

	public void RemoveNativeAds() {
		WebMediator.RemoveNative();
	}
}
