/*
 * Holds sound prefabs and ambience sources: each Play method spawns a copy of one prefab, and
 * Update crossfades ambience from the score bar's fill.
 */
using UnityEngine;

public class SoundManager : MonoBehaviour {
    public static SoundManager INSTANCE;

    public GameObject m_GrabRingSound;
    public GameObject m_BeaconAppearSount;
    public GameObject m_ShipDecolage;
    public GameObject m_ShipAppear;
    public GameObject m_AnneauPlayerSpawn;

    public AudioSource m_AmbianceDesert;
    public AudioSource[] m_AmbianceFleuri;
    public float mVolFactor1;
    public float[] mVolFactor2;

    void Awake()
    {
        INSTANCE = this;
    }

	// Use this for initialization
	void Start () {
	}
	
	// Update is called once per frame
	void Update () {
        // Fill in 0..1 fades desert out and flower tracks in; e.g. fill 0.25 with factor 1 gives
        // desert 0.75. mVolFactor2 needs an entry for every flower source.
        float lScoreRatio = ScoreManager.getInstance().mScoreBarre.gameObject.GetComponent<UnityEngine.UI.Image>().fillAmount;

        m_AmbianceDesert.volume = (1-lScoreRatio) * mVolFactor1;

        for (int i = 0; i < m_AmbianceFleuri.Length; i++)
        {
            m_AmbianceFleuri[i].volume = (lScoreRatio) * mVolFactor2[i];
        }

    }

    public void PlayAnneauPlayerSpawn()
    {
        LaunchTempSound(m_AnneauPlayerSpawn);
    }

    public void PlayShipApprear()
    {
        LaunchTempSound(m_ShipAppear);
    }

    public void PlayShipDecollage()
    {
        LaunchTempSound(m_ShipDecolage);
    }

    public void PlayGrabRing()
    {
        LaunchTempSound(m_GrabRingSound);
    }

    public void PlayerBeaconAppear()
    {
        LaunchTempSound(m_BeaconAppearSount);
    }

    public void LaunchTempSound(GameObject sound)
    {
        Instantiate(sound);
    }

}
