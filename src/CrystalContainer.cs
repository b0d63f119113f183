/*
 * Singleton anchor for collected crystals, set in Awake and placed at screen pixel (20, 20), 2
 * units in front of the camera.
 */
using UnityEngine;

public class CrystalContainer:MonoBehaviour
{
	public static CrystalContainer INSTANCE;

	private int m_CrystalCount;

	private Vector2 m_Margin = new Vector2(0.1f, 0.25f);

	private void Awake()
	{
		CrystalContainer.INSTANCE = this;
	}

	private void Start()
	{
		base.transform.position = Camera.main.ScreenToWorldPoint(new Vector3(20f, 20f, 2f));
	}

	public Vector3 GetCurCrystalLocalPos()
	{
		// Slots are 0.3 apart along x, offset by the margin; a count of 3 gives (0.7, 0.25, 0).
		return new Vector3((this.m_CrystalCount - 1f) * 0.3f, 0f, 0f) + new Vector3(this.m_Margin.x, this.m_Margin.y, 0f);
	}

	public void NotifyCrystalAppear()
	{
		this.m_CrystalCount++;
	}
}
