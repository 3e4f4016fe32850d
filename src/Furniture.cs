/*
 * A placed piece: Create builds its sprite object from type and id, then sets, in order, a square
 * region around its position, a single spot at that position, its territory, a route point and its
 * touch handle. While enabled, the region keeps characters' random points off the piece. A spot
 * whose user is set counts as taken.
 */
using System.Collections.Generic;
using UnityEngine;

public class Furniture : MonoBehaviour {

	public enum Type
	{
		Chair,
		Carpet,
		Bed,
		Fridge,
		Shower,
		Light
	}
	public class Spot {
		public Vector2 pos;
		public bool enabled = true;
		public object user;
	}
	private const float REGION_SIZE = 0.2f;
	public Type type;
	public int id;
	public Entity.Dir dir;
	public int unique_id = -1;
	public int reference_unique_id = -1;
	public TouchEvent touch;
	public Territory territory;
	public Utils.Corner region;
	public bool region_enabled;
	public List<Spot> spots = new List<Spot>();
	public Vector2 route;
	private Manager manager;
	private SpriteRenderer[] sort_list;

	/// <summary>
	/// SetRegion and SetRoute read the position, so SetPosition must come first; a territory with
	/// territory_id must exist, since SetTerritory adds the piece to its list.
	/// </summary>
	public static Furniture Create(Manager manager, Type type, int id, Entity.Dir dir, Vector2 pos, int territory_id, int unique_id, int reference_unique_id, bool carry) {
		GameObject obj = new GameObject(Converter.FurnitureStr(type) + "_" + unique_id);
		obj.transform.SetParent(manager.transform);
		obj.AddComponent<SpriteRenderer>().sprite = SpriteCommon.Load("Sprite/Furniture/" + Converter.FurnitureStr(type) + "_" + id);
		Utils.SetPosition(obj.transform, pos);
		Furniture furniture = obj.AddComponent<Furniture>();
		furniture.dir = dir;
		furniture.unique_id = unique_id;
		furniture.reference_unique_id = reference_unique_id;
		furniture.Init(manager, type, id);
		furniture.SetSortList();
		furniture.SetRegion(true);
		furniture.SetTerritory(manager.territories.Find(territory => territory.id == territory_id));
		furniture.SetRoute();
		furniture.SetRegionEnabled(true);
		furniture.SetTouchCollider();
		return furniture;
	}

	public void Init(Manager manager, Type type, int id) {
		this.manager = manager;
		this.type = type;
		this.id = id;
	}

	public void SetSortList() {
		sort_list = GetComponentsInChildren<SpriteRenderer>();
	}

	/// <summary>
	/// The region reaches REGION_SIZE to each side: at (1, 2) it spans (0.8, 1.8) to (1.2, 2.2).
	/// With init_spots the list is reset to one spot at the position, dropping any users.
	/// </summary>
	public void SetRegion(bool init_spots) {
		Vector2 pos = transform.localPosition;
		region = new Utils.Corner { min = new Vector2(pos.x - REGION_SIZE, pos.y - REGION_SIZE), max = new Vector2(pos.x + REGION_SIZE, pos.y + REGION_SIZE) };
		if (init_spots) {
			spots = new List<Spot> { new Spot { pos = pos } };
		}
	}

	/// <summary>
	/// Bounds are inclusive; a disabled region contains no point.
	/// </summary>
	public bool IsInRegion(Vector2 point) {
		return region_enabled && point.x >= region.min.x && point.x <= region.max.x && point.y >= region.min.y && point.y <= region.max.y;
	}

	public void SetTerritory(Territory territory) {
		// Keeps the piece in exactly one territory's list; territory must not be null.
		this.territory?.furnitures.Remove(this);
		this.territory = territory;
		territory.furnitures.Add(this);
	}

	// The point in front of the piece, where a character stands to use it.
	public void SetRoute() {
		Vector2 pos = transform.localPosition;
		// A Left-facing piece at (1, 2) gets its route at (0.8, 2); any other direction puts it
		// below, at (1, 1.8).
		route = (dir == Entity.Dir.Left) ? new Vector2(pos.x - REGION_SIZE, pos.y) : new Vector2(pos.x, pos.y - REGION_SIZE);
	}

	public void SetSpotEnabled(bool enabled) {
		foreach (Spot spot in spots) {
			spot.enabled = enabled;
		}
	}

	public void SetRegionEnabled(bool enabled) {
		region_enabled = enabled;
	}

	public void SetTouchCollider() {
		// Takes the first TouchEvent on the object or its children, or null if there is none.
		TouchEvent[] events = GetComponentsInChildren<TouchEvent>();
		touch = (events.Length > 0) ? events[0] : null;
	}

	public void SetVisibility(bool visibility) {
		// Uses the renderers cached by SetSortList, so that must run first, and renderers added
		// later are not affected.
		foreach (SpriteRenderer sprite in sort_list) {
			sprite.enabled = visibility;
		}
	}

	public void Destroy() {
		// Leaves the territory's list before the object is destroyed, so no stale entry remains.
		territory?.furnitures.Remove(this);
		Destroy(gameObject);
	}

	public Spot GetFitInSpot(Furniture reference) {
		// Looks in the reference piece for its first enabled spot with no user; returns null if
		// there is none.
		return reference.spots.Find(spot => spot.enabled && spot.user == null);
	}

	public void PutSpot(Spot spot) {
		// Claims the spot and moves this piece onto it.
		spot.user = this;
		Utils.SetPosition(transform, spot.pos);
	}
}
