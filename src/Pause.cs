using UnityEngine;

public class Pause : MonoBehaviour {
	/// <summary>
	/// Needs a collider on this object; taps outside PLAYING are ignored, so paused or finished
	/// games cannot pause again.
	/// </summary>
	private void OnMouseDown() {
		if (GameManager.gameState == GameState.PLAYING) {
			GameplayPopupControl.instance.PauseGamePlay();
		}
	}
}
