// Stand-in for the ad network (not rebuilt): one video at a time, loaded by LoadVideo and played to its end.
using UnityEngine.Events;

public class AdManager {
	private static AdManager ad;
	public static bool video_loaded;

	public static AdManager Init(Manager manager) {
		if (ad == null) {
			ad = new AdManager();
		}
		return ad;
	}

	public static void LoadVideo() {
		video_loaded = true;
	}

	public static void PlayVideo(UnityAction played, UnityAction failed) {
		if (video_loaded) {
			video_loaded = false;
			played();
		} else {
			failed();
		}
	}
}
