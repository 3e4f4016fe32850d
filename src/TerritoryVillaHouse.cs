/*
 * A villa house territory whose colored parts are its Parts_ child sprites, chosen by index.
 */
using UnityEngine;

public class TerritoryVillaHouse : Territory {

	public void SetColor(Data.VillaData.ColorParts parts, Color color) {
		transform.Find("Parts_" + (int)parts).GetComponent<SpriteRenderer>().color = color;
	}
}
