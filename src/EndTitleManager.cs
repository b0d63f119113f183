/*
 * Ends the game in two fades. When the first finishes, the hidden end title is shown. The second
 * waits two seconds and then loads the "Title" scene through restart. The UI object is hidden in
 * Awake.
 */
using UnityEngine;

public class EndTitleManager:MonoBehaviour
{
	public Transform mUIObject;
	public static EndTitleManager INSTANCE;

	public void Awake()
	{
		INSTANCE = this;
		this.mUIObject.gameObject.SetActive(false);		
	}

	public void endGame()
	{
		FadeInOut.INSTANCE.startFade(showTitle, fadeAndRestart);//when fading is finished call showTitle ans when hiding is finished call fadeAndRestart
	}

	public void showTitle()
	{
		Debug.Log("fade and restart");

		mUIObject.gameObject.SetActive (true);
	}

	public void fadeAndRestart()
	{
		Debug.Log ("fade and restart");

		FadeInOut.INSTANCE.mWaitTimeBeforeFade = 2.0f;
		FadeInOut.INSTANCE.startFade (restart,null);
	}

	public void restart()
	{
		Application.LoadLevel ("Title");
	}
}
