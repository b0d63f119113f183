/*
 * Each frame, turns the mouse position into a unit direction from the screen center, which
 * getInputDir returns. It shows the pointer canvas only when no connected joystick reports a
 * non-empty name.
 */
using UnityEngine;
using UnityEngine.UI;

public class MouseController : MonoBehaviour {
	
	private Vector2 mDirection;
	private Vector3 mousePos;

	public Canvas mMouseUI;
	public Image pointer;
	public Image cursor;

	public bool mAvailable;

	public static MouseController INSTANCE;

	public float radius = 10f;
	
	// Use this for initialization
	void Awake () {
		INSTANCE = this;
	}

	void Start() {

	}
	
	// Update is called once per frame
	void Update () {
		float center_x = Screen.width / 2;
		float center_y = Screen.height / 2;
		float m_x = Input.mousePosition.x;
		float m_y = Input.mousePosition.y;
		// On a 1920×1080 screen, a mouse at (1460, 540) gives an offset of (500, 0) and a
		// direction of (1, 0); at the exact center the direction is the zero vector.
		mDirection = new Vector2( m_x - center_x , m_y - center_y ).normalized;
		mousePos = Input.mousePosition;
				
		if( mMouseUI != null ) {
			
			bool _Available = false;
			string[] _Names = Input.GetJoystickNames();
			for(int x=0; x < _Names.Length; x++){
				if (_Names[x].Length > 0) {
					_Available = true;
				}
			}

			// True only when every joystick name is empty; the pointer is then placed radius units
			// from the canvas center along the direction and rotated to face along it.
			mAvailable = ! _Available;

			if( mAvailable ) {
				if( cursor != null ) {
					cursor.rectTransform.localPosition = new Vector3( m_x - Screen.width / 2f, m_y - Screen.height / 2f, 0 );
				}
				mMouseUI.enabled = true;
				pointer.rectTransform.localPosition = new Vector3( mDirection.x * radius, mDirection.y * radius, 0 );
				pointer.rectTransform.up = mDirection;
			}
			else {
				mMouseUI.enabled = false;
			}
		}
		else {
			mAvailable = false;
		}
		
		
	}

	public Vector2 getInputDir() {
		return mDirection;
	}
}
