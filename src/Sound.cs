using UnityEngine;

public class Sound {

	private const float BGM_VOLUME = 0.5f;
	private static Data data;
	public static AudioSource bgm;

	public static void Init(Data data) {
		Sound.data = data;
		if (bgm == null) {
			bgm = new GameObject("Sound").AddComponent<AudioSource>();
		}
	}

	public static void PlayBgm(Data.AreaData.eArea area, bool loop) {
		PlayBgm("Sound/Bgm/" + area, loop);
	}

	public static void PlayBgm(Data.eVillaType villa, bool loop) {
		PlayBgm("Sound/Bgm/Villa_" + (int)villa, loop);
	}

	// The art is missing: a clip that Resources lacks is a blank placeholder of that name.
	private static void PlayBgm(string path, bool loop) {
		bgm.clip = Resources.Load<AudioClip>(path) ?? new AudioClip { name = path };
		bgm.loop = loop;
		bgm.Play();
	}

	public static void SetBgmNormal() {
		bgm.volume = BGM_VOLUME;
	}
}
