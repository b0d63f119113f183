/*
 * Relays the ShowPlayer and EndAnim calls to the ship singleton.
 */
using UnityEngine;

public class PlayerAppear : MonoBehaviour {

	public void ShowPlayer() {
		Ship.INSTANCE.ShowPlayer();
	}

	public void EndAnim() {
		Ship.INSTANCE.EndTPAnimation();
	}
}
