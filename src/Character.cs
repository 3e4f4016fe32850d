/*
 * A scene character: a sprite object with three clothes sprites, listed in the territory it stands
 * in, placed at route points or random free points, with an optional speech bubble and furniture
 * spot. Create builds the objects, and SetGraphics relies on the child order Create makes. The
 * static Init must run before GetSafetyPoint uses the shared random. Field characters are masked
 * so they show only inside a sprite mask.
 */
using System.Collections.Generic;
using UnityEngine;

public class Character : MonoBehaviour {

	public enum Type
	{
		Dog
	}
	public enum State
	{
		None,
		Wait,
		Move
	}
	/// <summary>
	/// Sorts by local y, highest first, e.g. a character at y 2 comes before one at y 1.
	/// </summary>
	public class yComper : IComparer<Character> {
		public int Compare(Character a, Character b) {
			return b.transform.localPosition.y.CompareTo(a.transform.localPosition.y);
		}
	}
	private static readonly string[] CLOTHES_PARTS = { "head", "tops", "bottoms" };
	private static System.Random random;
	public int id;
	public Type type;
	public int customer_id = -1;
	public State state;
	public Territory territory;
	public Territory safety_territory;
	public Target.Purpose purpose;
	public Clothes.Set clothes = new Clothes.Set();
	public Speech speech;
	public Furniture.Spot spot;
	private Manager manager;

	public static void Init() {
		random = new System.Random();
	}

	/// <summary>
	/// The body sprite is added before the three clothes children, so GetComponentsInChildren
	/// yields body, head, tops, bottoms in that order for SetGraphics.
	/// </summary>
	public static Character Create(Manager manager, Type type, int id) {
		GameObject obj = new GameObject(type + "_" + id);
		obj.transform.SetParent(manager.transform);
		obj.AddComponent<SpriteRenderer>();
		foreach (string part in CLOTHES_PARTS) {
			GameObject clothes_obj = new GameObject(part);
			clothes_obj.transform.SetParent(obj.transform);
			clothes_obj.AddComponent<SpriteRenderer>();
		}
		Character character = obj.AddComponent<Character>();
		character.Init(manager, type, id);
		return character;
	}

	private void Init(Manager manager, Type type, int id) {
		this.manager = manager;
		this.type = type;
		this.id = id;
		state = State.Wait;
	}

	public void Init(Manager manager, Type type, int id, int head, int tops, int bottoms, bool field) {
		Init(manager, type, id);
		AddClothesHead(head);
		AddClothesTops(tops);
		AddClothesBottoms(bottoms);
		SetGraphics();
		if (field) {
			FieldMask();
		}
	}

	public void SetTerritory(Territory territory) {
		// Leaving the old territory's list first keeps the character listed in one territory at a
		// time; the new territory must not be null.
		this.territory?.RemoveCharacter(this);
		this.territory = territory;
		territory.characters.Add(this);
	}

	public void SetSafetyTerritory(Territory territory) {
		safety_territory = territory;
	}

	public void AddClothesHead(int head) {
		clothes.head = head;
	}

	public void AddClothesTops(int tops) {
		clothes.tops = tops;
	}

	public void AddClothesBottoms(int bottoms) {
		clothes.bottoms = bottoms;
	}

	public void SetGraphics() {
		SpriteRenderer[] sprites = GetComponentsInChildren<SpriteRenderer>();
		sprites[0].sprite = SpriteCharacter.Get(type, id);
		sprites[1].sprite = SpriteClothes.Get(clothes.head);
		sprites[2].sprite = SpriteClothes.Get(clothes.tops);
		sprites[3].sprite = SpriteClothes.Get(clothes.bottoms);
	}

	/// <summary>
	/// Samples up to tries uniform points inside outline and writes the first one outside every
	/// enabled furniture region of the current territory to pos; pos is left as it was when all
	/// tries fail or tries is zero.
	/// </summary>
	public bool GetSafetyPoint(Utils.Corner outline, int tries, ref Vector2 pos) {
		for (int i = 0; i < tries; i++) {
			Vector2 point = new Vector2(
				outline.min.x + (float)random.NextDouble() * (outline.max.x - outline.min.x),
				outline.min.y + (float)random.NextDouble() * (outline.max.y - outline.min.y));
			if (!territory.furnitures.Exists(furniture => furniture.IsInRegion(point))) {
				pos = point;
				return true;
			}
		}
		return false;
	}

	public void SetPurposePos(Target.Purpose purpose, Route.SpecificID specific_id) {
		SetPurpose(purpose, specific_id, false);
		// Moves to the route point indexed by purpose, so SpreadRoute must have run, then goes
		// back to Wait because SetPurpose set Move.
		Utils.SetPosition(transform, territory.route[(int)purpose]);
		state = State.Wait;
	}

	public void SetPurpose(Target.Purpose purpose, Route.SpecificID specific_id, bool run) {
		this.purpose = purpose;
		state = State.Move;
	}

	/// <summary>
	/// A disabled character gets state None, and an enabled one returns to Wait.
	/// </summary>
	public void SetEnabled(bool enabled) {
		gameObject.SetActive(enabled);
		state = enabled ? State.Wait : State.None;
	}

	public void FieldCookingMask() {
		SetMask(SpriteMaskInteraction.VisibleOutsideMask);
	}

	public void FieldMask() {
		SetMask(SpriteMaskInteraction.VisibleInsideMask);
	}

	private void SetMask(SpriteMaskInteraction mask) {
		foreach (SpriteRenderer sprite in GetComponentsInChildren<SpriteRenderer>()) {
			sprite.maskInteraction = mask;
		}
	}

	public void SetCustomerId(int customer_id) {
		this.customer_id = customer_id;
	}

	public void RemoveSpeech() {
		// Unregisters the bubble from the manager before destroying it; does nothing when there is
		// no bubble.
		if (speech != null) {
			manager.RemoveSpeech(speech);
			Destroy(speech.gameObject);
			speech = null;
		}
	}

	public void ReleaseFurniture() {
		if (spot != null) {
			// Clearing the user frees the spot for others before the link is dropped.
			spot.user = null;
			spot = null;
		}
	}

	public void SetThanksSpeech() {
		// Removing the old bubble first keeps at most one bubble per character.
		RemoveSpeech();
		speech = Speech.Create(transform, "Thanks");
		manager.AddSpeech(speech);
	}
}
