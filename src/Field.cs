/// <summary>
/// A scene manager for field scenes opened over the store. Awake sets the scene type, takes the
/// shared Data, sets its territory and registers itself in UI.field, which is cleared on destroy
/// only while it is still the registered field. Added dogs and customers are kept in their lists
/// without duplicates, and the first territory is the default.
/// </summary>
public class Field : Manager {

	public enum Type
	{
		Cooking,
		Flyers,
		HarvestStrawberry,
		HarvestBanana,
		HarvestGrape,
		HarvestFish,
		HarvestMushroom
	}
	public Type type;

	private void Awake() {
		scene_type = SceneType.Field;
		data = Data.Init();
		SetTerritory();
		UI.field = this;
	}

	private void OnDestroy() {
		if (UI.field == this) {
			UI.field = null;
		}
	}

	public override Territory GetDefaultTerritory() {
		return territories[0];
	}

	public override Character _addCharacter(Character.Type type, int id, Target.Purpose purpose) {
		Character character = base._addCharacter(type, id, purpose);
		if (!dogs.Contains(character)) {
			dogs.Add(character);
		}
		return character;
	}

	public override Character _addCharacter(int customer_id, Character.Type type, int id, Clothes.Set clothes, Target.Purpose purpose) {
		Character character = base._addCharacter(customer_id, type, id, clothes, purpose);
		if (!customers.Contains(character)) {
			customers.Add(character);
		}
		return character;
	}
}
