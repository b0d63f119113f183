/*
 * Shows the rings one at a time in array order. Each grab moves the index forward and shows the
 * next ring; after the last ring it notifies the application and plays the beacon sound.
 */
using UnityEngine;

public class RingManager : MonoBehaviour {

	public Ring[] m_Rings;
	public int m_CurrentRingID;

	public void NotifyRingGrabbed( Ring r ) {
		m_CurrentRingID++;

		if( !PopNextRing() ) {
			MainApplication.INSTANCE.NotifyAllRingsGrabbed();

			SoundManager.INSTANCE.PlayerBeaconAppear();
		}
	}

	public bool PopNextRing() {
		if( m_CurrentRingID >= m_Rings.Length ) {
			return false;
		}
		m_Rings[ m_CurrentRingID ].Appear( this );
		return true;
	}

	public bool AllRingsCollected() {
		return m_CurrentRingID >= m_Rings.Length;
	}
}
