/*
 * fadeAndGoToNext fades the screen; when the fade calls back, it resets the ship's animation state
 * and then moves MainApplication to the next planet.
 */
using UnityEngine;

public class ExitAnimScript:MonoBehaviour
{


	public void fadeAndGoToNext()
	{
		FadeInOut.INSTANCE.startFade (goToNextPlanet,null);
	}

	private void goToNextPlanet()
	{
		Ship.INSTANCE.GetComponent<ShipAnimController> ().resetPlayer ();
		MainApplication.INSTANCE.GoToNextPlanet();
	}
}
