/*
 * Holds the touch mode, Normal or Ignore; Init resets it to Normal.
 */
using UnityEngine;

public class TouchManager : MonoBehaviour {

	public const int Normal = 0;
	public const int Ignore = 1;
	public int mode;

	public void Init() {
		mode = Normal;
	}

	public void SetMode(int mode) {
		this.mode = mode;
	}
}
