using UnityEngine;

public class RotateOverTime : MonoBehaviour {

	public float mRotationPerSec;

	public Transform mTransform;

	// Use this for initialization
	void Start () {
		mTransform = transform;
	}
	
	// Update is called once per frame
	void Update () {
		// Spins about the local Y axis at mRotationPerSec degrees per second.
		mTransform.Rotate( new Vector3( 0f, mRotationPerSec * Time.deltaTime, 0f ) );
	}
}
