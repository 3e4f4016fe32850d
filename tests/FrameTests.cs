using System.Linq;
using UnityEngine;
using Xunit;

public class FrameTests : SceneTest {

	[Fact]
	public void FramesOrderLayersBackToFrontThenPostTerritoriesThenSpeechesAndSetDepthByY() {
		Manager manager = Load();
		Territory post = new GameObject("Post").AddComponent<Territory>();
		Furniture.Create(manager, Furniture.Type.Chair, 0, Entity.Dir.Down, Vector2.zero, 4, 9, -1, false).SetTerritory(post);
		manager.AddPostOrderInLayer(0, post);
		manager.main_dog.SetThanksSpeech();
		Character front = Manager.AddCharacter(Character.Type.Dog, 1, Target.Purpose.Wagon);
		Utils.SetPosition(manager.main_dog.transform, new Vector2(0f, 0.5f));
		Utils.SetPosition(front.transform, new Vector2(0f, -0.5f));
		manager = Host.Frame(manager);
		Assert.Equal(new[] { 11, 10, 12 }, manager.GetTerritory(Territory.Type.LightLower).furnitures.Select(f => f.GetComponent<SpriteRenderer>().sortingOrder));
		Assert.Equal(13, post.furnitures[0].GetComponent<SpriteRenderer>().sortingOrder);
		Assert.Equal(manager.last_order_in_layer, manager.main_dog.speech.GetComponent<SpriteRenderer>().sortingOrder);
		Assert.Equal(-0.01f, manager.main_dog.transform.localPosition.z);
		Assert.Equal(-0.02f, front.transform.localPosition.z);
	}

	[Fact]
	public void TheBackKeyQuitsOnAndroidOnly() {
		Manager manager = Load();
		Input.released.Add(KeyCode.Escape);
		Host.Frame(manager);
		Assert.False(Application.quit_requested);
		Application.platform = RuntimePlatform.Android;
		Host.Frame(manager);
		Assert.True(Application.quit_requested);
		Application.quit_requested = false;
		Input.released.Clear();
		Input.held.Add(KeyCode.Menu);
		Host.Frame(manager);
		Assert.True(Application.quit_requested);
	}
}
