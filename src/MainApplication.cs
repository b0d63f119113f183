/*
 * Singleton that owns the ordered planet list and the current planet's index. Start stacks the
 * planets 50 units apart and sets up the first one. GoToNextPlanet steps through the list; once
 * m_LastPlanetReached is set, it jumps to the last planet and from there to that planet's
 * m_TargetPlanet. Each move runs ResetScore, setCurrentWorld on the ship's painter, InitPlayer and
 * Ship.Spawn in that order, so the scoring pass in setCurrentWorld follows the reset.
 */
using UnityEngine;

public class MainApplication:MonoBehaviour
{
	public static MainApplication INSTANCE;

	public Planete[] m_Planetes;

	private int m_CurPlaneteIndex;

	public bool m_LastPlanetReached = false;

	private void Awake()
	{
		MainApplication.INSTANCE = this;
	}


	public bool CurPlanetIsFinalPlanet()
	{
		// With 4 planets this is true at index 3; with none, the bound of -1 makes it true at
		// index 0.
		return this.m_CurPlaneteIndex >= this.m_Planetes.Length - 1;
	}


	public void NotifyAllRingsGrabbed()
	{
		this.GetCurPlanete().ActivateBeacon();
	}


	private void Start()
	{
		for(int i = 1; i < m_Planetes.Length; i++)
		{
			// Each planet goes 50 units along the previous one's m_BeamRot up axis; the loop
			// starts at 1, so the first planet keeps its position and its water colours are not
			// set here.
			m_Planetes[i].transform.position = m_Planetes[i - 1].transform.position + (m_Planetes[i - 1].m_BeamRot.up * 50);


			if(m_Planetes[i].m_WaterGameObject != null)
			{
				m_Planetes[i].m_WaterGameObject.GetComponent<MeshRenderer>().materials[0].SetColor("_col", m_Planetes[i].m_WaterColor.Evaluate(0));
				m_Planetes[i].m_WaterGameObject.GetComponent<MeshRenderer>().materials[0].SetColor("_fresnel_col", m_Planetes[i].m_WaterFresnelColor.Evaluate(0));
			}
		}


		Ship.INSTANCE.GetComponent<GetVertexCast>().setCurrentWorld(this.GetCurPlanete().gameObject);
		GetCurPlanete().InitPlayer();
	}

	private void Update()
	{
	
	}
	public void GoToLastPlanet()
	{
		m_CurPlaneteIndex = m_Planetes.Length -1;

		GetCurPlanete().SetupFinalPlanet();
		ScoreManager.getInstance ().ResetScore ();
		Ship.INSTANCE.GetComponent<GetVertexCast>().setCurrentWorld(this.GetCurPlanete().gameObject);
		GetCurPlanete().InitPlayer();
		Ship.INSTANCE.Spawn ();
	}

	public void GoToNextPlanet()
	{


		if (m_LastPlanetReached) {
			if(GetCurPlanete() != m_Planetes[m_Planetes.Length -1])
			{
				GoToLastPlanet();
			}else
			{
				// m_TargetPlanet on the last planet is set by the final beacon and must be in
				// m_Planetes, since GetPlanetIndex otherwise returns -1.
				m_CurPlaneteIndex =GetPlanetIndex( m_Planetes[m_Planetes.Length - 1].m_TargetPlanet);
				ScoreManager.getInstance().ResetScore();
				Ship.INSTANCE.GetComponent<GetVertexCast>().setCurrentWorld(this.GetCurPlanete().gameObject);
				GetCurPlanete().InitPlayer();
				Ship.INSTANCE.Spawn();
			}
		}else {
			if (this.m_CurPlaneteIndex < this.m_Planetes.Length - 1)
			{
				m_CurPlaneteIndex++;

				if(CurPlanetIsFinalPlanet())
				{
					GetCurPlanete().SetupFinalPlanet();
				}
				ScoreManager.getInstance().ResetScore();
				Ship.INSTANCE.GetComponent<GetVertexCast>().setCurrentWorld(this.GetCurPlanete().gameObject);
				GetCurPlanete().InitPlayer();
				Ship.INSTANCE.Spawn();
			}
			else
			{
				// At the last index without m_LastPlanetReached, nothing changes beyond this log.
				Debug.Log("End game");
			}		
		}

	}
	public int GetPlanetIndex(Planete planet)
	{
		for (int i = 0; i < m_Planetes.Length; i++) {
			if(m_Planetes[i] == planet)
			{
				return i;
			}
		}
		// -1 when the planet is absent; if it appears twice, the first match wins.
		return -1;
	}

	public Planete GetCurPlanete()
	{
		return this.m_Planetes[this.m_CurPlaneteIndex];
	}

}
