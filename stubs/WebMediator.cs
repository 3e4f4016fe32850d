// Stand-in for the native-ad web view (not rebuilt): it only keeps the screen band it is shown in.
public static class WebMediator {
	public static bool visible;
	public static float min_y;
	public static float max_y;

	public static void ShowNative(float min, float max) {
		visible = true;
		min_y = min;
		max_y = max;
	}

	public static void RemoveNative() {
		visible = false;
	}
}
