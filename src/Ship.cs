/*
 * Drives the player ship over a planet. Forward motion and barrel rolls rotate m_RotaterTransform
 * around the current planet's centre, and steering turns the ship's local yaw. Each frame a
 * downward raycast places the ship at an eased height above the surface. Update first eases the
 * slow and speed-up factors that scale forward speed, then runs motion, steering, height and roll
 * input in a fixed order. Spawn resets state and starts a landing sequence that freezes Update
 * until EndTPAnimation. Kill hides the ship and respawns it through a fade callback, and transit
 * mode removes steering and input while motion continues.
 */
using UnityEngine;
using UnityEngine.PostProcessing;

public class Ship : MonoBehaviour
{
    /// <summary>
    /// Assigned in Awake; a later Awake from another Ship overwrites it.
    /// </summary>
    public static Ship INSTANCE;
    /// <summary>
    /// Only set true in this class; while true, Update skips speed-up, steering and roll input but
    /// still moves, finishes a roll and holds height.
    /// </summary>
    public bool mIsTransiting = false;

    public float m_Speed = 1;
    public float m_RotateSpeed = 1;
    public float m_Height = 1;
    public float m_MaxHeight = 2;
    public float mHeightChangeSpedd = 4;
    public float mRotationOffset = 60;
    public float m_RaycastDist = 30;
    /// <summary>
    /// The surface ray starts this far above the ship along its up axis, and m_RaycastDist is
    /// measured from that start point.
    /// </summary>
    public float m_CastHeight = 10;

    public GameObject m_ShipCollider;

    /// <summary>
    /// Moving and rolling the ship across the surface are done by rotating this transform around
    /// the planet centre.
    /// </summary>
    public Transform m_RotaterTransform;
    public Transform m_AssociatedCameraTransform;
    float mDestHeight = 0;
    float mCurrentHeight = 0;


    public bool m_IsBarelling = false;
    float m_BarrelTimeCur = 0;
    public float m_BarellTimeMax = 1;
    public float m_BarellWay = 0;
    public AnimationCurve m_BarellSpeedOverTime;
    public float m_BarellSpeed = 1f;
    public AnimationCurve m_BarellingForwardSpeedRatio;
    /// <summary>
    /// Visual child that takes the roll and climb/dive tilt, and is hidden during the landing
    /// sequence.
    /// </summary>
    public Transform m_Display;
    /// <summary>
    /// 0 when no roll is queued, otherwise the direction (+1 or -1) of the roll to start when the
    /// current one ends.
    /// </summary>
    public float m_NextBarellIsBuffered = 0;

    public AnimationCurve m_DashMultOverTime;
    public float m_MaxDashMult = 2;
    public float m_DashTimeMax = 1;
    float m_DashTimeCur = 1;
    bool m_IsDashing = false;
    bool m_DashBuffered = false;

    public bool m_Dead = false;

    bool m_CameraFree = false;

    public Transform m_CamLerpBeacon;
    public GameObject m_InstantiateOnDeath;

    public Vector3 m_OrientTargetNormal;

    public Transform m_LeavesParticlesPos;


    public GetVertexCast mPaint;
    public ParticleSystem[] m_LeavesParticles;
    ColorType m_ColorOverType = ColorType.none;

    bool m_IsSlowed = false;
    public float m_SlowRatio = 0.5f;
    /// <summary>
    /// Speed factor that Update eases between 1 and m_SlowRatio according to m_IsSlowed.
    /// </summary>
    float m_CurSlowRatio = 1.0f;
    public float m_SlowLerpSpeed = 5.0f;

    public GameObject m_Trail0;
    public GameObject m_Trail1;

    bool m_ParticlesStopped = false;

    public PlayerLight[] m_PlayerLights;

    public Animator m_AnimatorTp;
    public bool m_IsPlayingPlanetLandingAnimation = false;


    public float m_SpeedUpMult = 2.0f;
    public float m_CurSpeedUp = 1.0f;
    public float m_SpeedUpLerpSpeed = 3.0f;
    public float m_SpeedDownLerpSpeed = 2.0f;
    bool m_SpeedUp = false;


    /// <summary>
    /// Only green turns slowing on; any other colour turns it off.
    /// </summary>
    public void SetOverCol(ColorType type)
    {
        m_ColorOverType = type;
        m_IsSlowed = (m_ColorOverType == ColorType.green);
    }

    public void setTransiting()
    {
        mIsTransiting = true;
        m_ShipCollider.SetActive(false);
    }

    void Awake()
    {
		INSTANCE = this;
    }

    void Start()
    {
        // Spawn runs before mPaint is fetched, so the UpdateHeight call inside it depends on the
        // null checks around mPaint unless the field was set beforehand.
        Spawn();
        mPaint = GetComponent<GetVertexCast>();
    }

    public GameObject m_TrailPrefab;
    public GameObject m_CurTrail;

    void Update()
    {

        // The landing sequence freezes all movement and input until EndTPAnimation clears the
        // flag.
        if(m_IsPlayingPlanetLandingAnimation)
        {
            return;
        }

        // Leaf particles stop once the ship is more than 0.5 above base height and restart below
        // that; the flag keeps the toggle from running every frame.
        if (!m_ParticlesStopped && mCurrentHeight > m_Height + 0.5f)
        {
            for (int i = 0; i < m_LeavesParticles.Length; i++)
            {
                m_LeavesParticles[i].enableEmission = false;
            }
            m_ParticlesStopped = true;
        }
        else if (m_ParticlesStopped && mCurrentHeight < m_Height + 0.5f)
        {
            for (int i = 0; i < m_LeavesParticles.Length; i++)
            {
                m_LeavesParticles[i].enableEmission = true;
            }
            m_ParticlesStopped = false;
        }

        // With the slow factor at 1.0 easing towards 0.5, m_SlowLerpSpeed 5 and a 0.02 s frame, t
        // is 0.1 and the factor becomes 0.95.
        if (m_IsSlowed && m_CurSlowRatio > m_SlowRatio)
        {
            m_CurSlowRatio = Mathf.Lerp(m_CurSlowRatio, m_SlowRatio, Time.deltaTime * m_SlowLerpSpeed);
            if (m_CurSlowRatio < m_SlowRatio)
            {
                m_CurSlowRatio = m_SlowRatio;
            }
        }
        else if (!m_IsSlowed && m_CurSlowRatio < 1.0f)
        {
            m_CurSlowRatio = Mathf.Lerp(m_CurSlowRatio, 1.0f, Time.deltaTime * m_SlowLerpSpeed);
            if (m_CurSlowRatio > 1.0f)
            {
                m_CurSlowRatio = 1.0f;
            }
        }
        if (!mIsTransiting)
        {
            UpdateSpeedUp();
        }
        // Roll progress advances before GoForward, so forward speed reads this frame's roll state;
        // roll input is read last, so a roll launched here starts moving next frame.
        UpdateBarellRoll();
        GoForward();
        if (!mIsTransiting)
        {
            Orient();
        }
        UpdateHeight();
        if (!mIsTransiting)
        {
            UpdateBarrellRollInput();
        }

    }

    /// <summary>
    /// Leaves a death object at the ship's position, deactivates the ship and passes Spawn to the
    /// fade as its callback.
    /// </summary>
    public void Kill()
    {
        if (m_Dead) return;
        m_Dead = true;
        Instantiate(m_InstantiateOnDeath, transform.position, Quaternion.identity);
        gameObject.SetActive(false);

        FadeInOut.INSTANCE.startFade(Spawn);
    }

    /// <summary>
    /// Moves the pivot to the current planet's centre with its spawn rotation and clears heading
    /// and roll. It keeps the collider off until EndTPAnimation and reactivates the object after
    /// Kill. It also reattaches the camera, replaces the trail under m_Display and zeroes heights.
    /// </summary>
    public void Spawn()
    {
        m_IsBarelling = false;
        m_NextBarellIsBuffered = 0;
        m_BarrelTimeCur = 0;
        m_Display.localRotation = Quaternion.Euler(0, 0, 0);
        SoundManager.INSTANCE.PlayAnneauPlayerSpawn();
        m_ShipCollider.SetActive(false);
        m_RotaterTransform.position = MainApplication.INSTANCE.GetCurPlanete().transform.position;
        m_RotaterTransform.rotation = MainApplication.INSTANCE.GetCurPlanete().m_SpawnRotation.rotation;
        transform.localRotation = Quaternion.Euler(Vector3.zero);
        
        gameObject.SetActive(true);
        SetCameraFree(false);
        Camera.main.gameObject.GetComponent<CameraBehaviour>().ResetCamera();
        m_Dead = false;
        Destroy(m_CurTrail);
        m_CurTrail = Instantiate(m_TrailPrefab, m_Display, false);

        mDestHeight = 0;
        mCurrentHeight = 0;

        MainApplication.INSTANCE.GetCurPlanete().m_Beam.NotifyPlayerSpawned();
        LaunchApparitionAnimation();
        
    }

    /// <summary>
    /// Lights, particles and the display go off while the separate animator plays EnterPlanet;
    /// UpdateHeight runs after the flag is set, so input is ignored and the ship is placed on the
    /// surface at the spawn point.
    /// </summary>
    void LaunchApparitionAnimation()
    {

        for (int i = 0; i < m_PlayerLights.Length; i++)
        {
            m_PlayerLights[i].SetLightState(false);
        }

        m_IsPlayingPlanetLandingAnimation = true;

        UpdateHeight();

        for (int i = 0; i < m_LeavesParticles.Length; i++)
        {
            m_LeavesParticles[i].enableEmission = false;
        }
        m_ParticlesStopped = true;
        m_Display.gameObject.SetActive(false);

        m_AnimatorTp.gameObject.SetActive(true);
        m_AnimatorTp.Play("EnterPlanet");
    }

    /// <summary>
    /// The display and lights come back, but movement stays frozen until EndTPAnimation.
    /// </summary>
    public void ShowPlayer()
    {
        m_Display.gameObject.SetActive(true);
        SoundManager.INSTANCE.PlayShipApprear();
        UpdateHeight();
        for (int i = 0; i < m_PlayerLights.Length; i++)
        {
            m_PlayerLights[i].SetLightState(true);
        }
    }

    /// <summary>
    /// Update resumes, the animator is reset and hidden, and only now the collider is enabled.
    /// </summary>
    public void EndTPAnimation()
    {
        m_IsPlayingPlanetLandingAnimation = false;
        m_AnimatorTp.Play("Empty");
        m_AnimatorTp.gameObject.SetActive(false);
        m_ShipCollider.SetActive(true);
        PlanetName.INSTANCE.StartFadeOut();
    }

	public void TpToRot(Quaternion rot) {
		m_RotaterTransform.rotation = rot;
	}

    /// <summary>
    /// Speed is in degrees per second around the ship's right axis. Example: m_Speed 1,
    /// m_CurSpeedUp 2, m_CurSlowRatio 0.5 gives 1 degree per second.
    /// </summary>
    void GoForward()
    {
        float lSpeed = m_Speed;

        if (m_IsBarelling) {
			// Progress runs from 0 to 1 because the timer counts down from m_BarellTimeMax.
			float lTimeRatio = (1.0f - m_BarrelTimeCur / m_BarellTimeMax);
			lSpeed *= m_BarellingForwardSpeedRatio.Evaluate(lTimeRatio);
		}

        if (m_IsDashing)
        {
            float lRatio = 1 - m_DashTimeCur / m_DashTimeMax;
            lSpeed = m_DashMultOverTime.Evaluate(lRatio) * m_MaxDashMult * lSpeed;

        }

        lSpeed *= m_CurSpeedUp * m_CurSlowRatio;

        m_RotaterTransform.RotateAround(MainApplication.INSTANCE.GetCurPlanete().transform.position, transform.right, lSpeed * Time.deltaTime);
    }

    /// <summary>
    /// Skipped during a roll, so the heading holds for the whole roll.
    /// </summary>
    void Orient()
    {
        if (m_IsBarelling) return;

        float lHorz = 0;
        float lVert = 0;
        if (MouseController.INSTANCE != null && MouseController.INSTANCE.mAvailable)
        {
            Vector2 lMouseDir = MouseController.INSTANCE.getInputDir();
            lHorz = lMouseDir.x;
            lVert = lMouseDir.y;
        }
        else
        {
            lHorz = Input.GetAxis("p0H");
            lVert = Input.GetAxis("p0V");
        }

        // Combined input under 0.2 is a dead zone and keeps the current heading.
        float lTotalAxis = Mathf.Abs(lHorz) + Mathf.Abs(lVert);
        if (lTotalAxis >= 0.2f)
        {
            // Stick (0,1) gives 0, (1,0) gives 90 and (0,-1) gives 180 degrees; LerpAngle takes
            // the short way across the 0/360 wrap.
            float lWantedAngle = Mathf.Atan2(lHorz, lVert) * Mathf.Rad2Deg;
            Vector3 lEuler = transform.localRotation.eulerAngles;
            lEuler.y = Mathf.LerpAngle(lEuler.y, lWantedAngle, m_RotateSpeed * Time.deltaTime);

            transform.localRotation = Quaternion.Euler(lEuler);
        }
    }

    void OrientCam()
    {
        if (m_AssociatedCameraTransform == null) return;

        Vector3 lEuler = m_AssociatedCameraTransform.localRotation.eulerAngles;
        lEuler.z = transform.localRotation.eulerAngles.z;

        m_AssociatedCameraTransform.localRotation = Quaternion.Euler(lEuler);
    }

    /// <summary>
    /// The mask has only bit 8 set, so the ray hits only layer 8.
    /// </summary>
    void UpdateHeight()
    {
        RaycastHit lHit;

        int lLayerMask = 1 << 8;
        Vector3 lInverseDir = -transform.up;
        // The ray starts above the ship and points down, so it still reaches the surface when the
        // ship sits low.
        Vector3 lPlayerCastPos = transform.position - lInverseDir * m_CastHeight;
        
        // The larger trigger wins, and middle mouse counts as full input only when the triggers
        // are idle.
        float lInputHeight = Input.GetAxis("p0TL");
        float lRight = Input.GetAxis("p0TR");
        if (m_IsPlayingPlanetLandingAnimation)
        {
            lInputHeight = 0;
            lRight = 0;
        }
        lInputHeight = Mathf.Max(lInputHeight, lRight);
        if (lInputHeight <= 0.1f && Input.GetMouseButton(2) && !m_IsPlayingPlanetLandingAnimation)
        {
            lInputHeight = 1;
        }
        lInputHeight = Mathf.Max(lInputHeight, lRight);

        float lDestHeight = Mathf.Lerp(m_Height, m_MaxHeight, lInputHeight);

        mCurrentHeight = Mathf.Lerp(mCurrentHeight, lDestHeight, mHeightChangeSpedd * Time.deltaTime);


        Quaternion lDest;
        // With m_Height 1 and m_MaxHeight 2 the margin is 0.3. Climbing to full height tilts until
        // 1.7 is passed, descending to base height tilts until below 1.3, and otherwise the
        // display is level. Equality with the bounds is required for either tilt.
        float lRatio = (m_MaxHeight - m_Height) * 0.3f;
        if (mCurrentHeight + lRatio < m_MaxHeight && lDestHeight == m_MaxHeight)
        {
            lDest = Quaternion.Euler(new Vector3(360 - mRotationOffset,0,0));
        }
        else if (lDestHeight == m_Height && mCurrentHeight - lRatio > m_Height)
        {
            lDest = Quaternion.Euler(new Vector3(mRotationOffset, 0, 0));
        }
        else
        {
            lDest = Quaternion.Euler(new Vector3(0, 0, 0));
        }

        // Painting is off while aiming for full height or still descending above the margin.
        if (lDestHeight == m_MaxHeight || (lDestHeight == m_Height && mCurrentHeight - lRatio > lDestHeight))
        {
            if(mPaint != null)
            {
                mPaint.enabled = false;
            }
        }
        else
        {
            if (mPaint != null)
            {
                mPaint.enabled = true;
            }
        }

        m_Display.localRotation = Quaternion.Lerp(m_Display.localRotation, lDest, mHeightChangeSpedd * Time.deltaTime);

        // Only a hit on an object with a Planete component moves the ship; on a miss it keeps last
        // frame's position.
        if (Physics.Raycast(lPlayerCastPos, lInverseDir, out lHit, m_RaycastDist, lLayerMask))
        {
            if (lHit.collider.gameObject.GetComponent<Planete>() != null)
            {
                transform.position = lHit.point + transform.up * mCurrentHeight;

                m_LeavesParticlesPos.position = lHit.point;
            }
        }


        
    }

    /// <summary>
    /// In the first half of a roll input is ignored, and in the second half a press queues the next
    /// roll. When idle the timer is 0 and the ratio is 1. Right is checked first, so it wins over a
    /// left press in the same frame.
    /// </summary>
    void UpdateBarrellRollInput()
    {
        
        float lRatio = 1 - m_BarrelTimeCur / m_BarellTimeMax;

        if (m_IsBarelling && lRatio < 0.5f) return;

        if (Input.GetButtonDown("p0BR") || Input.GetMouseButtonDown(1))
        {
            if (!m_IsBarelling)
            {
                LaunchBarell(-1);
            }
            else
            {
                m_NextBarellIsBuffered = -1;
            }

        }
        else if (Input.GetButtonDown("p0BL") || Input.GetMouseButtonDown(0))
        {
            if (!m_IsBarelling)
            {
                LaunchBarell(+1);
            }
            else
            {
                m_NextBarellIsBuffered = 1;
            }

        }
    }

    /// <summary>
    /// When the timer runs out, a queued roll restarts at progress 0 within this same frame;
    /// otherwise the roll stops.
    /// </summary>
    void UpdateBarellRoll()
    {
        if(!m_IsBarelling)
        {
            return;
        }

        
        m_BarrelTimeCur -= Time.deltaTime;
        if(m_BarrelTimeCur <= 0)
        {
            m_IsBarelling = false;
            m_Display.localRotation = Quaternion.Euler(0, 0, 0);
            if (m_NextBarellIsBuffered != 0)
            {
                LaunchBarell(m_NextBarellIsBuffered);
            }
            else
            {
                return;
            }

        }

        float lRatio = 1 - m_BarrelTimeCur / m_BarellTimeMax;
        // Example: m_BarellTimeMax 1 with 0.25 s left gives progress 0.75, so the roll is 270
        // degrees times m_BarellWay. The pivot also turns about the ship's forward axis, shifting
        // it sideways.
        float lSpeed =  m_BarellSpeedOverTime.Evaluate(lRatio) * m_BarellSpeed;

        m_Display.localRotation = Quaternion.Euler(0, 0, 360 * lRatio * m_BarellWay);
        m_RotaterTransform.RotateAround(MainApplication.INSTANCE.GetCurPlanete().transform.position, transform.forward * m_BarellWay, lSpeed * Time.deltaTime);
    }

    /// <summary>
    /// Starts with a full timer and clears any queued roll.
    /// </summary>
    void LaunchBarell(float pWay)
    {
        m_IsBarelling = true;
        m_BarellWay = pWay;
        m_BarrelTimeCur = m_BarellTimeMax;
        m_NextBarellIsBuffered = 0;
    }

    /// <summary>
    /// Easing back to 1 uses a separate rate from easing up.
    /// </summary>
    void UpdateSpeedUp()
    {
        m_SpeedUp = Input.GetButton("p0A") || Input.GetKey(KeyCode.Space);
        if (m_SpeedUp)
        {
            m_CurSpeedUp = Mathf.Lerp(m_CurSpeedUp, m_SpeedUpMult, m_SpeedUpLerpSpeed * Time.deltaTime);

        }
        else
        {
            m_CurSpeedUp = Mathf.Lerp(m_CurSpeedUp, 1.0f, m_SpeedDownLerpSpeed * Time.deltaTime);
        }
    }

    void UpdateDashInput()
    {

        float lRatio = 1 - m_DashTimeCur / m_DashTimeMax;

        if (!m_IsDashing && lRatio < 0.5f) return;

        if (Input.GetButtonDown("p0A"))
        {
            if (!m_IsDashing)
            {
                LaunchDash();
            }
            else
            {
                m_DashBuffered = true;
            }

        }
    }

    void UpdateDash()
    {
        m_DashTimeCur -= Time.deltaTime;
        if (m_DashTimeCur <= 0)
        {
            m_IsDashing = false;
            if (m_DashBuffered)
            {
                LaunchDash();
            }
        }
    }

    void LaunchDash()
    {
        m_DashTimeCur = m_DashTimeMax;
        m_IsDashing = true;
        m_DashBuffered = false;
    }

    /// <summary>
    /// Uses the same ray as UpdateHeight without the Planete check; nothing spawns on a miss.
    /// </summary>
    public void SpawnFlower()
    {
        RaycastHit lHit;

        int lLayerMask = 1 << 8;
        Vector3 lInverseDir = -transform.up;
        Vector3 lPlayerCastPos = transform.position - lInverseDir * m_CastHeight;

        if (Physics.Raycast(lPlayerCastPos, lInverseDir, out lHit, m_RaycastDist, lLayerMask))
        {
            GetComponent<FlowerSpawner>().SpawnItemAtPos(lHit.point);
        }
    }


    /// <summary>
    /// When not free, the camera sits under the ship's parent, so it moves with that parent but not
    /// with the ship's own local rotation.
    /// </summary>
    public void SetCameraFree(bool free)
    {
        if (free)
        {
            m_AssociatedCameraTransform.SetParent(null);
        }
        else
        {
            m_AssociatedCameraTransform.SetParent(transform.parent);
        }
        m_CameraFree = free;
    }
    
}
