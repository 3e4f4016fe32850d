using System.Linq;
using UnityEngine;
using Xunit;

public class StoreTests : SceneTest {

	[Fact]
	public void CrepesChangeOnTheWagonPlatesOrOnTheOpenCookingField() {
		Manager manager = Load();
		Crepe[] plates = ((TerritoryWagon)manager.GetTerritory(Territory.Type.Wagon)).crepes;
		Manager.BakingCrepe(0, 30);
		Manager.BakedCrepe(1, 99L);
		Manager.CompleteCrepe(2, default);
		Assert.Equal(new[] { Crepe.State.Baking, Crepe.State.Baked, Crepe.State.Complete }, plates.Select(p => p.state));
		Manager.TrashCrepe(0, Character.Type.Dog, 0);
		Manager.GiftCrepe(2, Character.Type.Dog, 0, 5);
		Assert.Equal(new[] { Crepe.State.None, Crepe.State.Baked, Crepe.State.None }, plates.Select(p => p.state));

		Field cooking = Host.BuildField(Field.Type.Cooking);
		Manager.BurntCrepe(1);
		Assert.Equal(Crepe.State.Burnt, ((TerritoryWagon)cooking.GetTerritory(Territory.Type.WagonCooking)).crepes[1].state);
		Assert.Equal(Crepe.State.Baked, plates[1].state);
	}

	[Fact]
	public void ATouchedPresentBoxOffersCoinsThatAPlayedVideoGives() {
		Save(data => {
			data.coin = 50;
			data.store_data[0].reg = 1;
			data.store_data[1].reg = 1;
		});
		Manager manager = Load();
		Territory wagon = manager.GetTerritory(Territory.Type.Wagon);
		manager.SetPresentBox(Vector2.zero, wagon);
		manager.SetPresentBox(Vector2.zero, wagon);
		Assert.Equal(6, wagon.furnitures.Count);
		TouchBox(manager);
		Assert.False(manager.HasPresentBox());
		Assert.False(Manager.IsRunning());
		Transform prompt = manager.transform.Find("UICoinPresent");
		Assert.Equal(400, prompt.GetComponent<UICoin>().coin);

		prompt.Find("OK").GetComponent<TouchEvent>().ClickUp.Invoke();
		Assert.True(Manager.IsRunning());
		Assert.Null(manager.transform.Find("UICoinPresent"));
		Assert.Equal(450, Saved().coin);
		Assert.Equal(50, UI.GetUICoin().coin);
		Run(manager, 1.1f);
		Assert.Equal(450, UI.GetUICoin().coin);
	}

	[Fact]
	public void ACancelledOrUnloadedVideoGivesNothingAndAnUntouchedBoxGoes() {
		Manager manager = Load();
		manager.SetPresentBox(Vector2.zero, manager.GetDefaultTerritory());
		TouchBox(manager);
		manager.CoinVideoCancel();
		Assert.True(Manager.IsRunning());
		Assert.Null(manager.transform.Find("UICoinPresent"));
		manager.SetPresentBox(Vector2.zero, manager.GetDefaultTerritory());
		TouchBox(manager);
		AdManager.video_loaded = false;
		manager.CoinVideoOK();
		Assert.Equal(0, manager.data.coin);

		manager.SetPresentBox(Vector2.zero, manager.GetDefaultTerritory());
		Run(manager, 59.9f);
		Assert.True(manager.HasPresentBox());
		Run(manager, 0.2f);
		Assert.False(manager.HasPresentBox());
	}

	[Fact]
	public void TheBannerMovesTheButtonsAndNativeAdsShowOnlyUnpaid() {
		Manager manager = Load();
		manager.bannerAdLoaded("12.5 -3");
		Assert.Equal(new Vector3(12.5f, -3f, 0f), manager.transform.Find("UIButton").localPosition);
		manager.ShowNativeAds();
		Assert.True(WebMediator.visible);
		Assert.Equal(954f, WebMediator.min_y, 3);
		Assert.Equal(1037f, WebMediator.max_y, 3);
		manager.RemoveNativeAds();
		Assert.False(WebMediator.visible);
		manager.data.purchase[0] = 1;
		manager.ShowNativeAds();
		Assert.False(WebMediator.visible);
	}

	[Fact]
	public void QueriesAndRegistriesAnswerAsWritten() {
		Manager manager = Load();
		Territory wagon = manager.GetTerritory(Territory.Type.Wagon);
		Assert.Same(manager, Manager.GetSceneManager());
		Assert.True(Manager.IsCurrentWagon(Data.AreaData.eArea.MOUNTAIN));
		Assert.False(Manager.IsCurrentWagon(Data.AreaData.eArea.TOWN));
		Assert.Equal(new[] { Territory.Type.Outside, Territory.Type.WagonWindow, Territory.Type.WagonUpper, Territory.Type.Wagon }, manager.GetTerritoryList().Select(t => t.type));
		Furniture bed = wagon.furnitures.Find(f => f.type == Furniture.Type.Bed);
		manager.SetRequiredFurniture(bed);
		Assert.Same(bed, manager.RequiredFurniture(Furniture.Type.Bed));
		Assert.Null(manager.RequiredFurniture(Furniture.Type.Shower));
		Assert.DoesNotContain(wagon.furnitures, f => f.IsInRegion(manager.main_dog.transform.localPosition));

		Territory outside = manager.GetTerritory(Territory.Type.Outside);
		bed.SetTerritory(outside);
		outside.outline = bed.region;
		manager.main_dog.SetTerritory(outside);
		manager.SetFirstPos(manager.main_dog);
		Assert.Equal(new Vector3(-1f, -1.5f, 0f), manager.main_dog.transform.localPosition);
		Assert.Equal(Target.Purpose.Wagon, manager.main_dog.purpose);
		Assert.Equal(Character.State.Move, manager.main_dog.state);
	}

	private static void TouchBox(Manager manager) {
		manager.transform.Find("PresentBox").Find("touch").GetComponent<TouchEvent>().ClickUp.Invoke();
	}
}
