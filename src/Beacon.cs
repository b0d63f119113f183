/*
 * Drives a planet's beacon. Activate shows its display and sets its rune material. When a collider
 * on layer 9 enters, the associated planet's rings are all collected and the beacon is not yet
 * taken, it moves the camera, turns the ship and starts the ship's exit animation. Completing the
 * associated planet locks the beacon and shows its crystal. After the last planet is reached,
 * non-final beacons hide and re-activate five seconds after each player spawn.
 * m_NeverUpdateAnythingDONTDOSHIT makes the notification, trigger, activation and update methods
 * return at once.
 */
using UnityEngine;
using System.Collections;

public class Beacon : MonoBehaviour {

	public bool m_Activated = false;
	public GameObject m_BeaconActivatedDisplay;

	public Transform m_CameraTarget;

	public Planete m_AssociatedPlanet;

	/// <summary>
	/// Counted down in Update only while m_Activated and positive; OnTriggerEnter will not fire
	/// until it reaches 0.
	/// </summary>
	private float m_TimeBeforeActivation = 0;

	/// <summary>
	/// Set when the beacon fires or is completed, so a second entry cannot fire it again; the
	/// delayed re-show clears it.
	/// </summary>
	public bool m_AlreadyTaken = false;


	public bool m_IsFinalPlanetBeacon = false;

	public bool m_CloseThisShitFOREVER = false;
	public bool m_NeverUpdateAnythingDONTDOSHIT = false; //because i m lazy i used a beacon script for the sacred odd mechanic thing

	public GameObject m_Rune;

	public GameObject m_Crystal;

	// Use this for initialization
	void Start () {
		m_BeaconActivatedDisplay.SetActive (false);
	}

	/// <summary>
	/// Locks the beacon. m_CloseThisShitFOREVER makes later trigger entries return at once, and
	/// StopAllCoroutines cancels any pending delayed re-show so it cannot reactivate.
	/// </summary>
	public void NotifyAssociatedPlaneteCOmpelted()
	{
		if (m_NeverUpdateAnythingDONTDOSHIT) {
			return ;
		}

		m_CloseThisShitFOREVER = true;
		m_Crystal.SetActive (true);
		m_AlreadyTaken = true;
		m_BeaconActivatedDisplay.SetActive (false);

		StopAllCoroutines ();

		// These rune values differ from the ones Activate sets, so completed and activated beacons
		// give the rune different parameters.
		m_Rune.GetComponent<MeshRenderer> ().materials [0].SetFloat ("_node_616", 8f);
		m_Rune.GetComponent<MeshRenderer> ().materials [0].SetColor ("_node_6313", new Color (1, 0, 1));

	}

	public void NotifyPlayerSpawned()
	{
		if (m_NeverUpdateAnythingDONTDOSHIT) {
			return ;
		}
		// A pending re-show is cancelled first, so repeated spawns restart the five-second wait
		// rather than stacking coroutines.
		if (MainApplication.INSTANCE.m_LastPlanetReached && !m_IsFinalPlanetBeacon) {
			StopAllCoroutines ();
			m_BeaconActivatedDisplay.SetActive(false);
			StartCoroutine (crShowBeaconAfterTime (5f));
		}
	}

	IEnumerator crShowBeaconAfterTime(float time)
	{
		yield return new WaitForSeconds (time);
		Activate ();
		// Cleared after Activate so the beacon can fire again on the next entry.
		m_AlreadyTaken = false;
	}

	void OnTriggerEnter(Collider other)
	{

		if (m_NeverUpdateAnythingDONTDOSHIT) {
			return ;
		}
		if (m_CloseThisShitFOREVER ) {
			return ;
		}

		// Only colliders on layer 9 are handled, and none while the ship is dead.
		if (other.gameObject.layer == 9) {
			if(Ship.INSTANCE.m_Dead)
			{
				return ;
			}
			// Three conditions must all hold: the beacon is not taken, every ring of the
			// associated planet is collected, and no activation delay is left.
			if(!m_AlreadyTaken && m_AssociatedPlanet.m_RingManager.AllRingsCollected()   && m_TimeBeforeActivation <= 0)
			{

				if(m_IsFinalPlanetBeacon)
				{
					// Stores the beacon's planet as m_TargetPlanet; MainApplication.GoToNextPlanet
					// reads that field from the last planet in its list.
					MainApplication.INSTANCE.GetCurPlanete().m_TargetPlanet = m_AssociatedPlanet;
				}
				// Marked before the camera and ship calls, so a repeated entry during the exit
				// animation is ignored.
				m_AlreadyTaken = true;

				Camera.main.gameObject.GetComponent<CameraBehaviour>().LerpToTarget(Ship.INSTANCE.m_CamLerpBeacon);
				Ship.INSTANCE.TpToRot(transform.parent.localRotation);
				Ship.INSTANCE.GetComponent<ShipAnimController>().startOutAnim();
			}
		}
	}

	public void Activate()
	{
		if (m_NeverUpdateAnythingDONTDOSHIT) {
			return ;
		}
		m_Activated = true;
		m_BeaconActivatedDisplay.SetActive (true);

		m_Rune.GetComponent<MeshRenderer> ().materials [0].SetFloat ("_node_616", 10f);
		m_Rune.GetComponent<MeshRenderer> ().materials [0].SetColor ("_node_6313", new Color (0, 1, 1));
	}

	// Update is called once per frame
	void Update () {
		if (m_NeverUpdateAnythingDONTDOSHIT) {
			return ;
		}
		// The countdown runs only for the current planet's beacon, or for every beacon while on
		// the final planet.
		if (!MainApplication.INSTANCE.CurPlanetIsFinalPlanet () &&  m_AssociatedPlanet != MainApplication.INSTANCE.GetCurPlanete() ) {
			return ;
		}
		if (m_Activated && m_TimeBeforeActivation > 0) {
			m_TimeBeforeActivation -= Time.deltaTime;
			if(m_TimeBeforeActivation <0)
			{
				m_TimeBeforeActivation = 0;
			}
		}

	}
}
