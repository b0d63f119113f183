/*
 * Moves the main camera. In game it sits m_DistWithPlayer units along the ship's up axis.
 * Otherwise it eases its facing toward the ship and, after LerpToTarget, eases its position toward
 * a fixed point. LerpToTarget also leaves in-game mode and frees the ship's camera. ResetCamera
 * stops the position easing and puts the camera back above the ship; in-game mode is restored
 * separately through SetInGame.
 */
using UnityEngine;

public class CameraBehaviour : MonoBehaviour {

	public bool m_IsLerping = false;
	public bool m_IsInGame = true;

	public float m_PosLerpSpeed = 5;
	public float m_RotLerpSpeed = 5;

	public float m_DistWithPlayer = 15;

	public Transform m_CrystalPos;


	Transform m_LerpTarget;
	/// <summary>
	/// Helper transform copied from the camera each frame, so LookAt can compute the wanted facing
	/// without turning the camera itself.
	/// </summary>
	public Transform m_BufferLookat;
	Vector3 m_LerpPosTarget;

	void Update()
	{

	if (m_IsInGame) {
			transform.position = Ship.INSTANCE.transform.position + (Ship.INSTANCE.transform.up * m_DistWithPlayer);
		} else {
			m_BufferLookat.position = transform.position;
			m_BufferLookat.localRotation = transform.localRotation;
			m_BufferLookat.LookAt (Ship.INSTANCE.transform);

			// Moves forward by deltaTime*m_RotLerpSpeed of the remaining gap, about 0.083 of it
			// per frame at 60 fps with speed 5.
			transform.forward = Vector3.Lerp(transform.forward , m_BufferLookat.forward, Time.deltaTime * m_RotLerpSpeed);
		}

		if (m_IsLerping) {
			// The target was captured once in LerpToTarget, so a target that moves afterwards is
			// not followed.
			transform.position = Vector3.Lerp(transform.position, m_LerpPosTarget, Time.deltaTime * m_PosLerpSpeed);
		}

	}

	public void SetInGame(bool inGame)
	{
		m_IsInGame = inGame;
	}

	public void ResetCamera()
	{
		// The camera is placed above the ship, then parented to the ship's parent with a fixed 90
		// degree tilt about x.
		transform.SetParent (null);
		transform.position = Ship.INSTANCE.transform.position + (Ship.INSTANCE.transform.up * m_DistWithPlayer);
		transform.SetParent (Ship.INSTANCE.gameObject.transform.parent);
		transform.localRotation =  Quaternion.Euler (new Vector3 (90, 0, 0));
		m_IsLerping = false;
	}

	public void LerpToTarget(Transform target)
	{
		SetInGame (false);
		m_IsLerping = true;
		m_LerpTarget = target;
		m_LerpPosTarget = m_LerpTarget.position;
		Ship.INSTANCE.SetCameraFree (true);
	}
}
