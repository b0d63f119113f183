/*
 * A crystal sits in the camera's m_CrystalPos slot for two seconds, then moves under
 * CrystalContainer and eases toward the slot that container gives it. Start registers it with the
 * container first, so the container's count includes this crystal when the slot is read.
 */
using UnityEngine;

public class Crystal:MonoBehaviour
{
	private Vector3 m_TargetLerp;

	private bool m_IsLerping;

	public float m_LerpSpeed = 1f;

	private float m_TimeStayOnScreen = 2f;

	private void Start()
	{
		CrystalContainer.INSTANCE.NotifyCrystalAppear();
		// false keeps the local transform, so the crystal takes the slot's pose instead of its old
		// world position.
		base.transform.SetParent(Camera.main.gameObject.GetComponent<CameraBehaviour>().m_CrystalPos, false);
	}

	private void Update()
	{
		this.m_TimeStayOnScreen -= Time.deltaTime;
		if (!this.m_IsLerping && this.m_TimeStayOnScreen <= 0f)
		{
			base.transform.SetParent(CrystalContainer.INSTANCE.transform);
			this.m_TargetLerp = CrystalContainer.INSTANCE.GetCurCrystalLocalPos();
			this.m_IsLerping = true;
		}
		else
		{
			if (this.m_IsLerping)
			{
				// Each frame it covers m_LerpSpeed*deltaTime of the remaining gap, so it slows as
				// it nears the slot.
				base.transform.localPosition = Vector3.Lerp(base.transform.localPosition, this.m_TargetLerp, this.m_LerpSpeed * Time.deltaTime);
			}
		}
	}
}
