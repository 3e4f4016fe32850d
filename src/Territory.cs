/*
 * An area of a scene holding its furniture and characters, with an outline and route points.
 * SetOrderInLayer gives ascending sorting orders over both lists, back to front by y, and returns
 * the next free value so several territories can be chained.
 */
using System.Collections.Generic;
using UnityEngine;

public class Territory : MonoBehaviour {

	public enum Type
	{
		Wagon,
		WagonWindow,
		WagonUpper,
		WagonCooking,
		VillaHouse,
		VillaHouseFront,
		Outside,
		Carry,
		LightLower,
		LightUpper
	}
	public int id;
	public Type type;
	public Utils.Corner outline = new Utils.Corner();
	public List<Furniture> furnitures = new List<Furniture>();
	public List<Character> characters = new List<Character>();
	public Vector2[] route;
	protected Manager manager;

	public void Init(Manager manager) {
		this.manager = manager;
	}

	// One route point for each Target.Purpose: the wagon in the middle of the outline, the flyers at its corner.
	public void SpreadRoute() {
		// With the outline from (-1, -1.5) to (1, 1), the wagon point is (0, -0.25) and the flyers
		// point is (-1, -1.5).
		route = new Vector2[] { new Vector2((outline.min.x + outline.max.x) / 2f, (outline.min.y + outline.max.y) / 2f), outline.min };
	}

	public Utils.Corner OutlineTerritory() {
		return outline;
	}

	public int SetOrderInLayer(int value) {
		List<Component> sort_list = new List<Component>(furnitures);
		sort_list.AddRange(characters);
		// Highest y first: a piece at y 2 gets lower orders than a character at y 1, so it is
		// drawn behind.
		sort_list.Sort((a, b) => b.transform.localPosition.y.CompareTo(a.transform.localPosition.y));
		foreach (Component entity in sort_list) {
			foreach (SpriteRenderer sprite in entity.GetComponentsInChildren<SpriteRenderer>()) {
				// Every sprite of an entity, children included, takes its own number: a character
				// with four sprites uses four.
				sprite.sortingOrder = value++;
			}
		}
		return value;
	}

	public int SetPostOrderInLayer(Territory parent, int value) {
		return SetOrderInLayer(value);
	}

	public void RemoveCharacter(Character c) {
		characters.Remove(c);
	}
}
