using UnityEngine;

public class SpriteLookAtCam : MonoBehaviour {
	
	// Update is called once per frame
	void Update () {

        // Runs every frame; needs a camera tagged MainCamera.
        transform.LookAt(Camera.main.transform.position);
		
	}
}
