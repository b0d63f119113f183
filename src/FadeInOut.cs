/*
 * Drives a full-screen black Image through canvas-renderer alpha cross-fades. startFade fades to
 * black, calls the fade-in listener, fades back to clear and then calls the fade-out listener,
 * while startFadeOut only clears an already black screen after a delay. Both entry points share
 * mIsFading and the stored listeners, so a request made while a fade runs is ignored. The first
 * Update after Start runs a fade-out from black after mFadeOutAfterDelay seconds, and INSTANCE
 * points at the component set in Awake.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;

public class FadeInOut : MonoBehaviour {

	public delegate void FadeInDoneListener();
	public delegate void FadeOutDoneListener();

	public Image mBlackPlane;

	public float mWaitTimeBeforeFade;

	public static FadeInOut INSTANCE;

	public float mFadeDuration = 1f;

	public bool mIsFading = false;

	private FadeInDoneListener mCurrentFadeInDoneListener;
	private FadeOutDoneListener mCurrentFadeOutDoneListener;

	/// <summary>
	/// Added to the fade duration as an upper bound on each fade-out wait, so the loop also stops
	/// if the renderer alpha never quite reaches zero; with a 1 s fade it gives up after 1.25 s.
	/// </summary>
	private float m_SecureOffset = 0.25f;

	public float mFadeOutAfterDelay = 2f;
	private bool needInitialFadeOut;

	void Awake() {
		INSTANCE = this;
	}

	void Start() {
		needInitialFadeOut = true;
	}

	void Update() {
		if (needInitialFadeOut) {
			INSTANCE.startFadeOut( null, mFadeOutAfterDelay );
			needInitialFadeOut = false;
		}
	}

	private IEnumerator fadeCoroutine() {
		// The pre-fade wait applies to the first run only, because the coroutine sets it to zero
		// when it finishes.
		yield return new WaitForSeconds( mWaitTimeBeforeFade );
		
		if (mBlackPlane == null) {
			yield break;
		}
		
		mBlackPlane.color = new Color( 0f, 0f, 0f, 1f );
		mBlackPlane.canvasRenderer.SetAlpha( 0f );
		mBlackPlane.CrossFadeAlpha( 1f, mFadeDuration, true );
		
		// Polls once per frame until the cross-fade brings the renderer alpha to 1, so the fade-in
		// listener runs only once the screen is fully black.
		while (mBlackPlane.canvasRenderer.GetAlpha() < 1f) {
			yield return new WaitForEndOfFrame();
		}

		if (mCurrentFadeInDoneListener != null) {
			mCurrentFadeInDoneListener();
		}
		
		
		mBlackPlane.color = new Color( 0f, 0f, 0f, 1f );
		mBlackPlane.CrossFadeAlpha( 0f, mFadeDuration, true );
		float _CurTime = mFadeDuration + m_SecureOffset;
		while( mBlackPlane.canvasRenderer.GetAlpha() > 0f && _CurTime > 0 ) {
			_CurTime -= Time.deltaTime;
			yield return new WaitForEndOfFrame();
		}

		// The busy flag is cleared before the fade-out listener runs, so that listener can already
		// start a new fade.
		mIsFading = false;

		if( mCurrentFadeOutDoneListener != null ) {
			mCurrentFadeOutDoneListener();
		}

		mWaitTimeBeforeFade = 0;
	}

	public void startFade(FadeInDoneListener fadeInListener, FadeOutDoneListener fadeOutListener = null) {
		if (mIsFading) {
			return;
		}
		mIsFading = true;
		mCurrentFadeInDoneListener = fadeInListener;
		mCurrentFadeOutDoneListener = fadeOutListener;
		
		StartCoroutine("fadeCoroutine");
	}

	private IEnumerator fadeOutCoroutine( float seconds ) {		
		if (mBlackPlane == null) {
			yield break;
		}
		
		mBlackPlane.color = new Color( 0f, 0f, 0f, 1f );
		mBlackPlane.canvasRenderer.SetAlpha( 1f );

		yield return new WaitForSeconds( seconds );

		mBlackPlane.CrossFadeAlpha( 0f, mFadeDuration, true );
		float _CurTime = mFadeDuration + m_SecureOffset;
		while( mBlackPlane.canvasRenderer.GetAlpha() > 0f && _CurTime > 0 ) {
			_CurTime -= Time.deltaTime;
			yield return new WaitForEndOfFrame();
		}
		
		if (mCurrentFadeOutDoneListener != null) {
			mCurrentFadeOutDoneListener();
		}
		
		mIsFading = false;
	}
	
	public void startFadeOut(FadeOutDoneListener fadeOutListener, float delayInSeconds) {
		if (mIsFading) {
			return;
		}
		mIsFading = true;
		mCurrentFadeOutDoneListener = fadeOutListener;
		
		StartCoroutine("fadeOutCoroutine", delayInSeconds);
	}
}
