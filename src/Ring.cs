/*
 * A collectible ring that starts hidden. Appear activates it and grows its first child from zero
 * to full scale in 0.3 s, and Start hands the ship transform and that child to its lookat
 * component. A layer-9 trigger disables lookat and validates the ring: the child shrinks along the
 * eased curve, and after one second the manager is notified and the ring is hidden.
 */
using UnityEngine;

public class Ring : MonoBehaviour {

	private RingManager m_Manager;

	private bool m_Entered;

	private bool mValidated;

	private bool mPlayStartAnim;
	private float mAnimStartTime;

	private EaseAnticipateOverShoot mAnimInterpolator;

	void Awake() {
		// Hiding the ring in Awake keeps it invisible until Appear activates it; Start then runs
		// on that first activation.
		gameObject.SetActive( false );
		mAnimInterpolator = new EaseAnticipateOverShoot();
		mAnimInterpolator.setFactor( 6 );
	}
	
	// Use this for initialization
	void Start () {
		GetComponent< lookat >().target = Ship.INSTANCE.transform;

		if( transform.childCount > 0 ) {
			transform.GetChild( 0 ).localScale = new Vector3( 0, 0, 0 );
			GetComponent< lookat >().child = transform.GetChild( 0 );
		}
	}

	void OnTriggerEnter( Collider other ) {
		if( other.gameObject.layer == 9 ) {
			GetComponent< lookat >().enabled = false;
			m_Entered = true;
			validate();
		}
	}

	void OnTriggerExit( Collider other ) {
		if( other.gameObject.layer == 9 ) {

		}
	}

	public void Appear( RingManager manager ) {
		m_Manager = manager;
		gameObject.SetActive( true );
		mPlayStartAnim = true;
		mAnimStartTime = Time.time;
		mValidated = false;
	}

	public void validate() {
		mValidated = true;
		mAnimStartTime = Time.time;
		mPlayStartAnim = false;
		SoundManager.INSTANCE.PlayGrabRing();
	}

	// Update is called once per frame
	void Update () {
		float _AnimDur = 1.0f;
		if( mValidated) {
			if( transform.childCount > 0 ) {
				transform.GetChild( 0 ).localScale = mAnimInterpolator.apply( Time.time - mAnimStartTime, new Vector3( 1, 1, 1 ), -new Vector3( 1, 1, 1 ), _AnimDur );
			}

			if( transform.childCount > 0 ) {
				// Once the child scale reaches zero or below, the start time is set to 0, so the
				// elapsed-time check below passes right away and the ring is handed back in that
				// frame.
				if( transform.GetChild( 0 ).localScale.x <= 0 ) {
					mAnimStartTime = 0;
				}
			}

			if( Time.time - mAnimStartTime >= _AnimDur ) {
				m_Manager.NotifyRingGrabbed( this );
				gameObject.SetActive( false );
			}
		}
		else if( mPlayStartAnim ) {
			_AnimDur = 0.3f;
			// The ratio passes 1 after 0.3 s, and Vector3.Lerp clamps it, so the scale then stays
			// at full size.
			float _Ratio = ( Time.time - mAnimStartTime ) / _AnimDur;
			if( transform.childCount > 0 ) {
				transform.GetChild( 0 ).localScale = Vector3.Lerp( new Vector3( 0, 0, 0 ), new Vector3( 1, 1, 1 ), _Ratio );
			}
		}

		if( m_Entered ) {
			return;
		}
	}
}
