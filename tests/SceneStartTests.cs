using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

public class SceneStartTests : SceneTest {

	[Fact]
	public void NewGameGetsDefaultFurnitureDogBgmAndWagonAppearance() {
		Manager manager = Load();
		Territory wagon = manager.GetTerritory(Territory.Type.Wagon);
		Assert.Equal(new[] { Furniture.Type.Chair, Furniture.Type.Carpet, Furniture.Type.Bed, Furniture.Type.Fridge, Furniture.Type.Shower }, wagon.furnitures.Select(f => f.type));
		Assert.Equal(3, manager.GetTerritory(Territory.Type.LightLower).furnitures.Count);
		Assert.Equal(0, manager.main_dog.id);
		Assert.Contains(manager.main_dog, wagon.characters);
		Assert.Equal("Sound/Bgm/MOUNTAIN", Sound.bgm.clip.name);
		Assert.True(Sound.bgm.isPlaying);

		Assert.True(Manager.IsWagonAppearance());
		Assert.Equal(TouchManager.Ignore, manager.tm.mode);
		Assert.False(wagon.furnitures[0].GetComponent<SpriteRenderer>().enabled);
		manager = Run(manager, 5.5f);
		Assert.False(Manager.IsWagonAppearance());
		Assert.Equal(TouchManager.Normal, manager.tm.mode);
		Assert.True(wagon.furnitures[0].GetComponent<SpriteRenderer>().enabled);
		Assert.Equal(0, manager.data.store_data[0].first_appearance);
		Assert.Equal(5, manager.data.running_time);

		manager.gameObject.SendMessage("OnApplicationQuit");
		SetStatic(typeof(Data), "instance", null);
		Assert.Equal(5, Restart().GetTerritory(Territory.Type.Wagon).furnitures.Count);
	}

	[Fact]
	public void SavedFurnitureIsPutIntoItsReferenceSpotInTheSameTerritoryOnly() {
		Save(data => {
			data.layout_furniture_data = new Data.LayoutFurnitureData();
			Data.LayoutAreaInfo area = data.layout_furniture_data.areas[0] = new Data.LayoutAreaInfo();
			area.info[0] = new Data.LayoutInfo(0, Furniture.Type.Carpet, 0, Entity.Dir.Down, new Vector2(0.5f, 0.5f), 4, -1);
			area.info[1] = new Data.LayoutInfo(1, Furniture.Type.Chair, 0, Entity.Dir.Down, new Vector2(0f, 0f), 4, 0);
			area.info[2] = new Data.LayoutInfo(2, Furniture.Type.Carpet, 0, Entity.Dir.Down, new Vector2(-0.5f, 0f), 1, -1);
			area.info[3] = new Data.LayoutInfo(3, Furniture.Type.Chair, 0, Entity.Dir.Down, new Vector2(0f, -0.5f), 4, 2);
			area.info[4] = new Data.LayoutInfo(4, Furniture.Type.Bed, 0, Entity.Dir.Down, new Vector2(0f, -1f), 4, -1);
			area.unreg_unique_id.Add(4);
		});
		Manager manager = Load();
		Furniture[] wagon = manager.GetTerritory(Territory.Type.Wagon).furnitures.ToArray();
		Assert.Equal(new[] { 0, 1, 3 }, wagon.Select(f => f.unique_id));
		Assert.Equal(new Vector3(0.5f, 0.5f, 0f), wagon[1].transform.localPosition);
		Assert.Same(wagon[1], wagon[0].spots[0].user);
		Assert.Equal(new Vector3(0f, -0.5f, 0f), wagon[2].transform.localPosition);
	}

	[Fact]
	public void WagonColoursAreRestoredAndChangedAndTheVillaColoursItsHouse() {
		Color red = new Color(1f, 0f, 0f);
		Save(data => data.store_data[0].color[1] = red);
		Manager manager = Load();
		manager.ChangeColor(4, Color.white);
		foreach (Territory.Type type in new[] { Territory.Type.Wagon, Territory.Type.WagonWindow, Territory.Type.WagonUpper }) {
			Assert.Equal(red, manager.GetTerritory(type).transform.Find("Parts_1").GetComponent<SpriteRenderer>().color);
		}

		Save(data => {
			data.main_place = Data.ePlace.VILLA_AREA;
			data.store_data[0].color[1] = red;
			data.layout_furniture_data = new Data.LayoutFurnitureData();
			data.layout_furniture_data.villas[0] = new Data.LayoutAreaInfo();
			data.layout_furniture_data.villas[0].info[0] = new Data.LayoutInfo(0, Furniture.Type.Bed, 0, Entity.Dir.Left, Vector2.zero, 7, -1);
		});
		SetStatic(typeof(Data), "instance", null);
		manager = Host.LoadScene("Villa");
		Territory house = manager.GetTerritory(Territory.Type.VillaHouse);
		Assert.Single(house.furnitures);
		Assert.Equal(Color.white, manager.GetTerritory(Territory.Type.Wagon).transform.Find("Parts_1").GetComponent<SpriteRenderer>().color);
		Assert.Equal("Sound/Bgm/Villa_0", Sound.bgm.clip.name);
		manager.ChangeColor(2, red);
		Assert.Equal(red, house.transform.Find("Parts_2").GetComponent<SpriteRenderer>().color);
		Assert.Equal(red, manager.GetTerritory(Territory.Type.VillaHouseFront).transform.Find("Parts_2").GetComponent<SpriteRenderer>().color);
	}

	[Fact]
	public void MainDogAndVisitingPartTimersAreCreatedThoseInTheVillaDisabled() {
		Save(data => {
			data.main_id = 2;
			data.worker = Workers(4);
			data.worker[3].place = Data.ePlace.VILLA_AREA;
			data.store_data[0].visit_parttimer.AddRange(new[] { 1, 3 });
		});
		Manager manager = Load();
		Assert.Equal(2, manager.main_dog.id);
		Assert.Equal(new[] { 1, 3 }, manager.dogs.Select(d => d.id));
		Assert.Equal(Character.State.None, manager.dogs[1].state);
		Assert.False(manager.dogs[1].gameObject.activeSelf);
		Assert.True(Manager.IsCurrent(Data.AreaData.eArea.MOUNTAIN, 1));
		Assert.False(Manager.IsCurrent(Data.AreaData.eArea.MOUNTAIN, 3));
	}

	[Fact]
	public void ASaveOfAnotherPlaceLoadsThatSceneAndATownStoreSetsUpItsFountain() {
		Save(data => data.main_area = Data.AreaData.eArea.TOWN);
		Manager manager = Load();
		Assert.Equal("Wagon_TOWN", SceneManager.next_scene);
		Assert.Equal(TouchManager.Ignore, manager.tm.mode);
		Assert.Null(manager.main_dog);
		Assert.Empty(manager.territories[4].furnitures);

		manager = Host.Frame(manager);
		Assert.Equal(Data.AreaData.eArea.TOWN, manager.area);
		Assert.Null(SceneManager.next_scene);
		Assert.Equal(15, manager.GetTerritory(Territory.Type.Outside).furnitures.Count);
		Assert.NotNull(manager.main_dog);

		Save(data => data.main_area = (Data.AreaData.eArea)2);
		SetStatic(typeof(Data), "instance", null);
		Assert.NotNull(Host.Frame(Load()).main_dog);
	}
}
