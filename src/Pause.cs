using UnityEngine;

public class Pause : MonoBehaviour {
	/// <summary>
	/// Needs a collider on this object; taps outside IN_GAME are ignored, so paused or finished
	/// games cannot pause again.
	/// </summary>
	private void OnMouseDown() {
		if (GameManager.gameState == GameManager.GameState.IN_GAME) {
			GameplayPopupControl.instance.PauseGamePlay();
		}
	}
}
