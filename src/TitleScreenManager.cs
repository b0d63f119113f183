/*
 * Title screen that ignores input for its first second, then on any key or button starts a fade
 * that loads MAIN and sets the title music fading.
 */
using UnityEngine;

public class TitleScreenManager : MonoBehaviour {

    bool needInitialFadeOut;
    float mStartTime;
    public float mFadeOutAfterDelay = 2.0f;

    float m_CurStartTime = 1f;

	// Use this for initialization
	void Start () {
        needInitialFadeOut = true;
        mStartTime = Time.time;
        Cursor.visible = false;
	}
	
	// Update is called once per frame
	void Update () {

        m_CurStartTime -= Time.deltaTime;
        // Input only counts after this one-second countdown.
        if (m_CurStartTime > 0) return;

        if (Input.anyKeyDown || Input.GetButtonDown("p0A") || Input.GetButtonDown("p0START"))
        {
            FadeInOut.FadeInDoneListener l = new FadeInOut.FadeInDoneListener(LoadScene);

            FadeInOut.INSTANCE.startFade(l);
            FAdeOutTitleMusic.INSTANCE.m_IsFading = true;
        }
	}

    /// <summary>
    /// Fade callback that loads the scene by name.
    /// </summary>
    void LoadScene()
    {
        Application.LoadLevel("MAIN");
    }
}
