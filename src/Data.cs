/*
 * Game save state as one shared instance: coins, places, per-area store data with customers,
 * workers and furniture layouts, written as JSON to data.json under the persistent data path. Init
 * creates the instance on its first call. LoadData overwrites fields only if the file exists and
 * keeps the defaults otherwise. Layout slots are looked up by id, and free ids are kept in a pool.
 */
using System;
using System.Collections.Generic;
using System.IO;
using UnityEngine;

public class Data {

	public class AreaData {
		public enum eArea
		{
			NONE = -1,
			MOUNTAIN,
			TOWN
		}
	}
	public enum eVillaType
	{
	}
	public enum ePlace
	{
		WORK_AREA,
		VILLA_AREA
	}
	public enum eFoodType
	{
	}
	public class MissionData {
		public enum CategoryType
		{
			Lifework
		}
	}
	public class VillaData {
		public enum ColorParts
		{
		}
	}

	public class StoreData {
		public enum WagonColorParts
		{
		}
		public class Customer {
			public enum State
			{
				Eating,
				ReadyLeave
			}
			public int customer_id;
			public State state;
			public Character.Type type;
			public int id;
			public Clothes.Set clothes = new Clothes.Set();
		}
		public int reg;
		public int first_appearance = 1;
		public List<int> visit_parttimer = new List<int>();
		public Color[] color = { Color.white, Color.white, Color.white, Color.white, Color.white };
		public List<Customer> customers = new List<Customer>();
		public int stock;
	}

	public class Worker {
		public Clothes.Set clothes = new Clothes.Set();
		public ePlace place;
		public ParttimeManager.eState state;
	}

	public class LayoutInfo {
		public int unique_id = -1;
		public Furniture.Type type;
		public int id;
		public Entity.Dir dir;
		public Vector2 pos;
		public int territory_id;
		public int reference_unique_id = -1;

		public LayoutInfo() {
		}

		public LayoutInfo(int unique_id, Furniture.Type type, int id, Entity.Dir dir, Vector2 pos, int territory_id, int reference_unique_id) {
			this.unique_id = unique_id;
			this.type = type;
			this.id = id;
			this.dir = dir;
			this.pos = pos;
			this.territory_id = territory_id;
			this.reference_unique_id = reference_unique_id;
		}
	}

	public class LayoutAreaInfo {
		/// <summary>
		/// Fifty layout slots per area; the slot index is the unique id, and ids listed in
		/// unreg_unique_id count as free.
		/// </summary>
		public LayoutInfo[] info = new LayoutInfo[50];
		public List<int> unreg_unique_id = new List<int>();
	}

	public class LayoutFurnitureData {
		/// <summary>
		/// Both arrays start with null entries, and layout_furniture_data itself starts null; the
		/// getters below treat either as no layout.
		/// </summary>
		public LayoutAreaInfo[] areas = new LayoutAreaInfo[5];
		public LayoutAreaInfo[] villas = new LayoutAreaInfo[1];

		/// <summary>
		/// Hands out the smallest free id and removes it from the pool: with pool {7, 3, 5} it
		/// returns 3 and leaves {5, 7}. An empty pool makes pool[0] throw.
		/// </summary>
		public int GetUniqueId(AreaData.eArea area) {
			List<int> pool = areas[(int)area].unreg_unique_id;
			pool.Sort();
			int id = pool[0];
			pool.RemoveAt(0);
			return id;
		}
	}

	private static Data instance;

	public int coin;
	public int main_id = -1;
	public ePlace main_place = ePlace.WORK_AREA;
	public AreaData.eArea main_area = AreaData.eArea.MOUNTAIN;
	public int running_time;
	public long system_time;
	public bool no_ads;
	public int[] purchase = new int[1];
	public int[] mission = new int[1];
	/// <summary>
	/// Indexed by (int)eArea, so MOUNTAIN is entry 0 and TOWN entry 1.
	/// </summary>
	public StoreData[] store_data = { new StoreData(), new StoreData(), new StoreData(), new StoreData(), new StoreData() };
	public Worker[] worker = { new Worker() };
	public LayoutFurnitureData layout_furniture_data;
	/// <summary>
	/// Filled by CreateScrollData; being internal, JsonUtility does not write it.
	/// </summary>
	internal List<AreaData.eArea> scroll_data = new List<AreaData.eArea>();

	public static Data Init() {
		// Lazily creates the one instance that every caller shares.
		if (instance == null) {
			instance = new Data();
		}
		return instance;
	}

	public static bool IsInitialized() {
		return (instance != null);
	}

	private string FilePath() {
		return Path.Combine(Application.persistentDataPath, "data.json");
	}

	public void LoadData() {
		if (File.Exists(FilePath())) {
			// Overwrites only the fields present in the JSON and leaves the rest at their current
			// values.
			JsonUtility.FromJsonOverwrite(File.ReadAllText(FilePath()), this);
		}
	}

	public void Save() {
		File.WriteAllText(FilePath(), JsonUtility.ToJson(this));
	}

	public void SetRestrict() {
		// Ads are off once the first purchase entry is non-zero.
		no_ads = (purchase[0] != 0);
	}

	public void CreateScrollData() {
		scroll_data.Clear();
		// Lists registered stores in area order, e.g. reg set on stores 0 and 1 gives MOUNTAIN,
		// TOWN.
		for (int i = 0; i < store_data.Length; i++) {
			if (store_data[i].reg == 1) {
				scroll_data.Add((AreaData.eArea)i);
			}
		}
	}

	public void SetMainPlace(ePlace place) {
		main_place = place;
	}

	public void SetRunningTime(int time) {
		running_time = time;
	}

	public void SetCoinCount(int count) {
		coin = count;
	}

	public void SetSystemTime() {
		// Stores local time in ticks of 100 ns for GetSystemDiffTime.
		system_time = DateTime.Now.Ticks;
	}

	public int GetSystemDiffTime() {
		// Whole seconds since SetSystemTime, capped at int.MaxValue: 25,000,000 ticks later gives
		// 2. A clock set back gives a negative value.
		return (int)Math.Min(int.MaxValue, (DateTime.Now.Ticks - system_time) / TimeSpan.TicksPerSecond);
	}

	public LayoutInfo GetFurnitureLayoutData(AreaData.eArea area, int i) {
		return GetSlot(layout_furniture_data?.areas[(int)area], i);
	}

	public LayoutInfo GetFurnitureLayoutData(int i) {
		return GetSlot(layout_furniture_data?.villas[0], i);
	}

	private LayoutInfo GetSlot(LayoutAreaInfo area_info, int i) {
		// Returns null for a missing area or a slot id in the free pool; otherwise the stored
		// entry, which may itself be null. An id outside 0 to 49 throws.
		if (area_info == null || area_info.unreg_unique_id.Contains(i)) {
			return null;
		}
		return area_info.info[i];
	}
}
