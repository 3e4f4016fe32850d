// Stand-in for the game-services sign-in (not rebuilt): nobody is signed in.
public static class Services {
	public static bool signed_in;

	public static void Init(Manager manager) {
		signed_in = false;
	}
}
