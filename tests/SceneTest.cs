using System;
using System.Collections;
using System.IO;
using System.Reflection;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

// Each test starts as a new launch: no data yet, no live objects, a save folder of its own.
public abstract class SceneTest {
	protected readonly string folder = Directory.CreateTempSubdirectory().FullName;

	protected SceneTest() {
		SetStatic(typeof(Data), "instance", null);
		SetStatic(typeof(Manager), "first_time", true);
		SetStatic(typeof(Manager), "diff_time", 0);
		SetStatic(typeof(UI), "field", null);
		((IList)typeof(MonoBehaviour).GetField("live", BindingFlags.NonPublic | BindingFlags.Static).GetValue(null)).Clear();
		Application.persistentDataPath = folder;
		Application.platform = RuntimePlatform.LinuxPlayer;
		Application.quit_requested = false;
		Input.held.Clear();
		Input.released.Clear();
		Host.RegisterPrefabs();
	}

	protected static void SetStatic(Type type, string name, object value) {
		type.GetField(name, BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, value);
	}

	protected void Save(Action<Data> edit) {
		Data data = new Data();
		edit(data);
		File.WriteAllText(Path.Combine(folder, "data.json"), JsonUtility.ToJson(data));
	}

	protected Data Saved() {
		Data data = new Data();
		JsonUtility.FromJsonOverwrite(File.ReadAllText(Path.Combine(folder, "data.json")), data);
		return data;
	}

	protected static Manager Load(string scene = Host.FIRST_SCENE) {
		return Host.LoadScene(scene);
	}

	// A later launch that is no longer the first since start-up: no wagon appearance.
	protected static Manager Restart(string scene = Host.FIRST_SCENE) {
		SetStatic(typeof(Manager), "first_time", false);
		return Load(scene);
	}

	protected static Manager Run(Manager manager, float seconds) {
		for (int frame = 0; frame < seconds / Host.FRAME_TIME; frame++) {
			manager = Host.Frame(manager);
		}
		return manager;
	}

	protected static Data.Worker[] Workers(int count) {
		Data.Worker[] workers = new Data.Worker[count];
		for (int i = 0; i < count; i++) {
			workers[i] = new Data.Worker();
		}
		return workers;
	}
}
