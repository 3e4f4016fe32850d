using UnityEngine;
using Xunit;

public class CharacterTests : SceneTest {

	[Fact]
	public void CharactersAreAddedOnceFoundAndRemoved() {
		Manager manager = Load();
		Character dog = Manager.AddCharacter(Character.Type.Dog, 1, Target.Purpose.Wagon);
		Assert.Same(dog, Manager.AddCharacter(Character.Type.Dog, 1, Target.Purpose.Wagon));
		Assert.Same(dog, Manager.GetCharacter(Character.Type.Dog, 1));
		Assert.Contains(dog, manager.GetDefaultTerritory().characters);
		Character customer = Manager.AddCharacter(7, Character.Type.Dog, 0, new Clothes.Set { head = 3 }, Target.Purpose.Wagon);
		Assert.Equal(3, customer.clothes.head);
		Assert.Same(customer, Manager.GetCharacter(7));
		Assert.Same(customer, Manager.AddCharacter(7, Character.Type.Dog, 0, new Clothes.Set(), Target.Purpose.Wagon));

		dog.SetThanksSpeech();
		manager.RemoveCharacter(1);
		manager.RemoveCustomer(7);
		Assert.Null(Manager.GetCharacter(Character.Type.Dog, 1));
		Assert.Null(Manager.GetCharacter(7));
		Assert.DoesNotContain(dog, manager.GetDefaultTerritory().characters);
		Assert.Null(dog.speech);
		Assert.Null(dog.transform.parent);
	}

	[Fact]
	public void InAnOpenFieldCharactersAreCreatedThereAndHarvestersAreCurrent() {
		Manager manager = Load();
		Field cooking = Host.BuildField(Field.Type.Cooking);
		Character dog = Manager.AddCharacter(Character.Type.Dog, 1, Target.Purpose.Wagon);
		Assert.Contains(dog, cooking.GetTerritory(Territory.Type.WagonCooking).characters);
		Assert.Equal(SpriteMaskInteraction.VisibleOutsideMask, dog.GetComponent<SpriteRenderer>().maskInteraction);
		Assert.Same(dog, Manager.GetCharacter(Character.Type.Dog, 1));
		manager.data.store_data[0].customers.Add(new Data.StoreData.Customer { customer_id = 1, state = Data.StoreData.Customer.State.ReadyLeave });
		manager.data.store_data[0].customers.Add(new Data.StoreData.Customer { customer_id = 2 });
		Assert.Contains(Manager.AddCharacter(1, Character.Type.Dog, 0, new Clothes.Set(), Target.Purpose.Wagon), cooking.customers);
		Assert.Contains(Manager.AddCharacter(2, Character.Type.Dog, 0, new Clothes.Set(), Target.Purpose.Wagon), manager.customers);
		Object.Destroy(cooking.gameObject);
		Assert.Null(UI.GetField());

		manager.data.worker = Workers(2);
		manager.data.worker[1].state = ParttimeManager.eState.HarvestBanana;
		Host.BuildField(Field.Type.HarvestBanana);
		Assert.Equal(SpriteMaskInteraction.VisibleInsideMask, Manager.AddCharacter(Character.Type.Dog, 1, Target.Purpose.Wagon).GetComponent<SpriteRenderer>().maskInteraction);
		Assert.True(Manager.IsCurrent(Data.AreaData.eArea.TOWN, 1));
		Assert.False(Manager.IsCurrent(Data.AreaData.eArea.TOWN, 0));
	}
}
