using System;
using System.IO;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.SceneManagement;
using Xunit;

public class SaveTests : SceneTest {

	[Fact]
	public void PauseAndQuitSaveTheSystemTime() {
		Manager manager = Load();
		long before = DateTime.Now.Ticks;
		manager.gameObject.SendMessage("OnApplicationPause", true);
		Assert.InRange(Saved().system_time, before, DateTime.Now.Ticks);
		File.Delete(Path.Combine(folder, "data.json"));
		manager.gameObject.SendMessage("OnApplicationQuit");
		Assert.InRange(Saved().system_time, before, DateTime.Now.Ticks);
	}

	[Fact]
	public void AMinuteAwayAfterLifeworkTwoReloadsTheWagonWhichCatchesUp() {
		Save(data => {
			data.mission[0] = 3;
			data.worker = Workers(2);
			data.store_data[1].reg = 1;
			data.store_data[1].visit_parttimer.Add(1);
		});
		Manager manager = Restart();
		BackAfter(manager, 59);
		Assert.Null(SceneManager.next_scene);
		BackAfter(manager, 61);
		Assert.Equal("Wagon_MOUNTAIN", SceneManager.next_scene);
		Assert.Equal(TouchManager.Ignore, manager.tm.mode);
		Assert.Equal(60 - 5, Host.Frame(manager).data.store_data[1].stock);

		manager.data.mission[0] = 2;
		BackAfter(Load(), 120);
		Assert.Null(SceneManager.next_scene);
	}

	private static void BackAfter(Manager manager, int seconds) {
		manager.gameObject.SendMessage("OnApplicationPause", true);
		manager.data.system_time -= seconds * TimeSpan.TicksPerSecond;
		manager.gameObject.SendMessage("OnApplicationPause", false);
	}

	[Theory]
	[InlineData(30, 0)]
	[InlineData(300, 60)]
	[InlineData(1800, 180)]
	[InlineData(7200, 300)]
	public void TimeAwayIsCaughtUpInChecksAndStockSales(int seconds, int checks) {
		Save(data => {
			data.mission[0] = 3;
			data.system_time = DateTime.Now.Ticks - seconds * TimeSpan.TicksPerSecond;
			data.worker = Workers(3);
			data.worker[1].state = ParttimeManager.eState.HarvestFish;
			data.store_data[0].visit_parttimer.Add(1);
			data.store_data[0].customers.Add(new Data.StoreData.Customer { customer_id = 4 });
			data.store_data[1].reg = 1;
			data.store_data[1].visit_parttimer.Add(2);
		});
		Manager manager = Load();
		int buyers = Math.Min(checks, 5);
		Assert.Equal(checks - buyers, manager.data.store_data[1].stock);
		Assert.Empty(manager.data.store_data[1].customers);
		Assert.Equal(buyers * Price.crepe, manager.data.coin);
		Assert.Equal(Data.AreaData.eArea.MOUNTAIN, manager.data.main_area);
		Assert.False(Manager.IsRestart());
		Assert.Equal(4, manager.customers[0].customer_id);
		Assert.Equal(ParttimeManager.eState.None, manager.data.worker[1].state);
		Assert.Equal(Character.State.Wait, manager.dogs[0].state);
	}

	[Fact]
	public void WithoutACatchUpRegisteredStoresStillSellTheirStock() {
		Save(data => {
			data.mission[0] = 3;
			data.store_data[1].reg = 1;
			data.store_data[1].stock = 5;
			data.store_data[1].customers.Add(new Data.StoreData.Customer { customer_id = 0 });
			data.store_data[1].customers.Add(new Data.StoreData.Customer { customer_id = 1 });
		});
		Manager manager = Restart();
		Assert.Equal(3, manager.data.store_data[1].stock);
		Assert.Empty(manager.data.store_data[1].customers);
		Assert.Equal(2 * Price.crepe, manager.data.coin);
	}

	[Fact]
	public void ResumeCallbacksGetTheWholeSecondsAway() {
		Manager manager = Load();
		int away = -1;
		int removed = -1;
		UnityAction<int> callback = seconds => removed = seconds;
		Manager.AddResumeCallback(seconds => away = seconds);
		Manager.AddResumeCallback(callback);
		Manager.RemoveResumeCallback(callback);
		Manager.Pause();
		Assert.False(Manager.IsRunning());
		typeof(Manager).GetField("pause_time", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance)
			.SetValue(manager, DateTime.Now.Ticks - 907 * TimeSpan.TicksPerSecond / 10);
		Manager.Resume();
		Assert.True(Manager.IsRunning());
		Assert.Equal(90, away);
		Assert.Equal(-1, removed);
	}
}
