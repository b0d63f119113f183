/*
 * Holds the settings and hooks for one planet. InitPlayer pushes this planet's name, camera
 * distance, ship speed and flower interval to the shared singletons, shows the first ring and
 * paints green at the beacon. While this is the current planet, Update maps the score to water
 * colours and to the atmosphere. SetupFinalPlanet pairs its beacons with the application's planets
 * in order.
 */
using UnityEngine;

public class Planete : MonoBehaviour {

	public Transform m_SpawnRotation;
	public float m_PlayerSpeed;

	public Transform m_BeamRot;
	public Beacon m_Beam;

	public bool m_IsComplete;

	public GameObject m_MeshGrass;
	public RingManager m_RingManager;
	public string m_PlanetName = "Unknown world";

	public float m_CamDist = 10;
	public float m_FrequencePopMesh = 1f;
	public GameObject m_WaterGameObject;

	public Gradient m_WaterColor;
	public Gradient m_WaterFresnelColor;
	
	private float m_PreviousColRatio = -1;

	public Atmosphere m_Atmosphere;

	public Transform m_PopParent;

	public Beacon[] m_FinalPlanetBeacons;

	public Planete m_TargetPlanet;

	private float m_RatioMultWater = 1.25f;

	public void ActivateBeacon() {
		m_Beam.Activate();
	}

	public void NotifyComplete() {
		m_IsComplete = true;
	}

	public void SetupFinalPlanet() {

		MainApplication.INSTANCE.m_LastPlanetReached = true;

		// Beacon i is paired with MainApplication planet i. A completed planet's beacon is told
		// that its planet is complete, and any other beacon gets m_AlreadyTaken cleared and is
		// activated again.
		for( int i = 0; i < m_FinalPlanetBeacons.Length; i++ ) {
			m_FinalPlanetBeacons[ i ].m_IsFinalPlanetBeacon = true;
			m_FinalPlanetBeacons[ i ].m_AssociatedPlanet = MainApplication.INSTANCE.m_Planetes[ i ];

			if( MainApplication.INSTANCE.m_Planetes[ i ].m_IsComplete ) {
				Debug.Log( "planete : " + MainApplication.INSTANCE.m_Planetes[ i ].name + " complete --> show crystal" );
				m_FinalPlanetBeacons[ i ].NotifyAssociatedPlaneteCOmpelted();
			}
			else {
				Debug.Log( "planete : " + MainApplication.INSTANCE.m_Planetes[ i ].name + " NOT COMPLETE --> activate beacon" );
				m_FinalPlanetBeacons[ i ].m_AlreadyTaken = false;
				m_FinalPlanetBeacons[ i ].Activate();
			}
			
		}
	}

	public void InitPlayer() {
		PlanetName.INSTANCE.SetPlanetName( m_PlanetName );

		Camera.main.gameObject.GetComponent< CameraBehaviour >().m_DistWithPlayer = m_CamDist;

		Ship.INSTANCE.m_Speed = m_PlayerSpeed;
		ScoreManager.getInstance().m_FlowerPopInterval = m_FrequencePopMesh;

		m_Beam.m_AssociatedPlanet = this;


		m_RingManager.PopNextRing();
		
		Ship.INSTANCE.GetComponent< GetVertexCast >().PaintAtPoint( false, m_Beam.transform.position, GetComponent< MeshCollider >(), ColorType.green, -1, -1 );
		Ship.INSTANCE.GetComponent< GetVertexCast >().RecalculateMaxVerticesUsable();
	}

	public void Update() {
		
		if( MainApplication.INSTANCE.GetCurPlanete() != this ) {
			return;
		}

		if( m_WaterGameObject != null ) {
			float ratio = ScoreManager.getInstance().GetScore();
			// Scaled by 1.25 and capped at 1, so the water gradients reach their end colours at a
			// score of 0.8; a score of 0.4 gives 0.5.
			ratio *= m_RatioMultWater;
			if( ratio > 1 ) {
				ratio = 1;
			}

			// Colours are written only when the ratio changes, and the -1 start value forces the
			// first write.
			if( m_PreviousColRatio != ratio ) {
				m_PreviousColRatio = ratio;
				m_WaterGameObject.GetComponent< MeshRenderer >().materials[ 0 ].SetColor( "_col", m_WaterColor.Evaluate( ratio ) );
				m_WaterGameObject.GetComponent< MeshRenderer >().materials[ 0 ].SetColor( "_fresnel_col", m_WaterFresnelColor.Evaluate( ratio ) );
			}
		}

		if( m_Atmosphere != null ) {
			float ratio = ScoreManager.getInstance().GetScore();
			// The atmosphere receives the raw score, without the water scaling.
			m_Atmosphere.SetAtmosphereRatio( ratio );
		}
	}

	public Transform GetPopParent() {
		return m_PopParent;
	}
}
