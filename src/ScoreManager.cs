/*
 * Turns a painted-vertex score into a bar fill relative to the required completion ratio and eases
 * the bar toward it each frame. It spawns a ship flower each time the fill rises by the pop
 * interval in percent, fades in six flower icons at fixed thresholds, and grants a crystal once
 * per planet when the bar is full. ResetScore, also run in Awake, hides the flowers and zeroes the
 * bar, the fill and the pop tracking.
 */
using UnityEngine;
using UnityEngine.UI;

public class ScoreManager : MonoBehaviour {

	private static ScoreManager sInstance;

	public float mFillScore;
	
	public float mCompleteRatio;
	public bool mLevelCompleted;

	public Color32 mCompleteBarreColor;
	public Color32 mIncompleteBarreColor;

	public RectTransform mScoreBarre;
	public Image mBarreImage;

	//set up when should pop flower
	private float m_PreviousScoreWhenPop;
	public float m_FlowerPopInterval = 2;
	public float m_LerpScoreSpeed = 1;

	public ImageFadeIn m_Flower_01;
	public ImageFadeIn m_Flower_02;
	public ImageFadeIn m_Flower_03;
	public ImageFadeIn m_Flower_04;
	public ImageFadeIn m_Flower_05;
	public ImageFadeIn m_Flower_06;

	public GameObject m_CristalRecompensePrefab;

	void Awake() {
		sInstance = this;
		ResetScore();
	}

	public static ScoreManager getInstance()
	 {
		return sInstance;
	}

	// Use this for initialization
	void Start () {
		// The ratio is clamped in Start, which runs after the reset in Awake.
		if( mCompleteRatio < 0f ) {
			mCompleteRatio = 0f;
		}
		else if( mCompleteRatio > 1f ) {
			mCompleteRatio = 1f;
		}
		mScoreBarre.gameObject.GetComponent<Image>().fillAmount = mFillScore;
	}
	
	// Update is called once per frame
	void Update () {
		if(  mFillScore != mScoreBarre.gameObject.GetComponent<Image>().fillAmount ) {
			// Each frame closes deltaTime × speed of the remaining gap, so the bar approaches the
			// score gradually.
			mScoreBarre.gameObject.GetComponent<Image>().fillAmount = Mathf.Lerp(mScoreBarre.gameObject.GetComponent<Image>().fillAmount, mFillScore, Time.deltaTime * m_LerpScoreSpeed);
		}
	}

	public void updateFillScore( int verticeCount, float score ) {
		// For example, 300 scored out of 1000 vertices with a ratio of 0.6 gives 0.3 / 0.6 = 0.5,
		// so half the bar; the result is then clamped to 0..1.
		mFillScore = score / verticeCount / mCompleteRatio ;
		if( mFillScore > 1f ) {
			mFillScore = 1f;
		}
		if( mFillScore < 0f ) {
			mFillScore = 0f;
		}

		// With an interval of 2, a flower spawns at a fill of 0.02 and next at 0.04; a jump from
		// 0.02 to 0.10 spawns only one flower and moves the base to 10.
		if( m_PreviousScoreWhenPop + m_FlowerPopInterval <= mFillScore * 100 ) {
			m_PreviousScoreWhenPop = mFillScore * 100;
			Ship.INSTANCE.SpawnFlower();
		}

		// mFillScore is already divided by mCompleteRatio, so a full bar means the ratio is reached.
		if( IsComplete() ) {
			// mLevelCompleted makes the notification fire only on the rise to a full bar; falling
			// below clears it, and the planet's own completion flag still limits the crystal to
			// one.
			if( !mLevelCompleted ) {
				NotifyMaxScoreReached();
			}
			mLevelCompleted = true;
		}
		else {
			mLevelCompleted = false;
		}

		if( mFillScore >= 0.2f ) {
			m_Flower_01.StartFade();
		}
		if( mFillScore >= 0.4f ) {
			m_Flower_02.StartFade();
		}
		if( mFillScore >= 0.5f ) {
			m_Flower_03.StartFade();
		}
		if( mFillScore >= 0.6f ) {
			m_Flower_04.StartFade();
		}
		if( mFillScore >= 0.8f ) {
			m_Flower_05.StartFade();
		}
		if( mFillScore >= 1f ) {
			m_Flower_06.StartFade();
		}
	}

	public void NotifyMaxScoreReached() {
		if (!MainApplication.INSTANCE.GetCurPlanete().m_IsComplete) {
			Instantiate (m_CristalRecompensePrefab);
			MainApplication.INSTANCE.GetCurPlanete().NotifyComplete();
		}
	}

	public bool IsComplete() {
		return mFillScore >= 1f;
	}

	public float GetScore() {
		return mFillScore;
	}

	public void ResetScore() {
		m_Flower_01.StopAndHide();
		m_Flower_02.StopAndHide();
		m_Flower_03.StopAndHide();
		m_Flower_04.StopAndHide();
		m_Flower_05.StopAndHide();
		m_Flower_06.StopAndHide();

		mScoreBarre.gameObject.GetComponent<Image>().fillAmount = 0;
		m_PreviousScoreWhenPop = 0;
		mFillScore = 0f;
		mLevelCompleted = false;
		if( mBarreImage != null ) {
			mBarreImage.color = mIncompleteBarreColor;
		}
	}
}
