/*
 * Paints the current planet's mesh through its vertex colours from under the ship, and turns that
 * paint into a score. Each frame Update casts a ray down from m_CastStartPoint and passes the hit
 * to PaintAtPoint. PaintAtPoint colours nearby vertices, writes the colours to the planet and
 * grass meshes, tells the ship which colour lies under it and returns the red total sent to
 * ScoreManager. setCurrentWorld must run when the planet changes: it refreshes the cached vertex
 * data, shows only that planet's grass, counts paintable vertices and seeds the score.
 */
using System.Collections.Generic;
using UnityEngine;

public class GetVertexCast:MonoBehaviour
{

	public GameObject mCurrentWorld;

	public Transform m_CastStartPoint;

	/// <summary>
	/// Cached colours, positions and triangles of the world mesh; PaintAtPoint fills them only when
	/// null, so setCurrentWorld refreshes them for a new world.
	/// </summary>
	private List<Color> mVerticesColor;

	private Vector3[]mVerticesPosition;

	private int[]mTriangles;

	public int mVerticesCount = 0;//gettin set in a script

	public int m_MaxUsableVerticesForThisWorld; 

	public float mRaycastDist = 50f;

	public float mPaintSize = 5f;

	public float mSemiDistFactor = 0.5f;

	private FlowerSpawner m_FlowerSpawner;

	private Transform mHitTransform;

	private void Awake()
	{
		this.m_FlowerSpawner = base.GetComponent<FlowerSpawner>();
	}

	private void Start()
	{
	}

	/// <summary>
	/// Returns the sum over every vertex of its red value, with any red above 0.5 counted as 1 and
	/// each value read before this call paints it; reds 0.3, 0.6 and 1 give 2.3.
	/// ColorType.CALC_SCORE only computes that sum.
	/// </summary>
	public float PaintAtPoint(bool IsFromPlayer, Vector3 point, Collider col, ColorType typeCol = ColorType.red, float paintSize = -1f, float semiDistFactor = -1f)
	{
		if (paintSize == -1f)
		{
			paintSize = mPaintSize;
		}
		if (semiDistFactor == -1f)
		{
			semiDistFactor = mSemiDistFactor;
		}
		// Only a MeshCollider with a shared mesh on the current world is painted; anything else
		// returns 0.
		MeshCollider meshCollider = col as MeshCollider;

		if (meshCollider == null || meshCollider.sharedMesh == null)
		{
			Debug.Log("no collider");
			return 0;
		}
		Mesh mesh = col.transform.GetComponent<MeshFilter>().mesh;
		if (this.mCurrentWorld != meshCollider.gameObject)
		{
			return 0;
		}
		
		if (mVerticesCount <= 0)
		{
			mVerticesCount = mesh.vertices.Length;
		}
		if (this.mVerticesCount < 0)
		{
			return 0f;
		}
		if (this.mVerticesPosition == null)
		{
			this.mVerticesPosition = mesh.vertices;
		}
		if (this.mTriangles == null)
		{
			this.mTriangles = mesh.triangles;
		}
		if (this.mVerticesColor == null)
		{
			this.mVerticesColor = new List<Color>(this.mVerticesCount);
			mesh.GetColors(this.mVerticesColor);
		}
		if (this.mHitTransform == null)
		{
			this.mHitTransform = col.transform;
		}

		Color curColor;
		Vector3 vertexWorldPos;
		float paintedSum = 0f;
		float redValue = 0f;
		Color closestColor = new Color();
		// Only vertices within sqrt(200), about 14.1 units, can become closestColor; if none are,
		// it stays all zero and the ship is told no colour.
		float closestSqrDist = 200f;
		for (int i = 0; i < this.mVerticesCount; i++)
		{
			vertexWorldPos = this.mVerticesPosition[i];
			vertexWorldPos = this.mHitTransform.TransformPoint(vertexWorldPos);
			redValue = this.mVerticesColor[i].r;
			if (redValue > 0.5f)
			{
				redValue = 1f;
			}
			paintedSum += redValue;
			if (typeCol != ColorType.CALC_SCORE)
			{
				float sqrDist = Vector3.SqrMagnitude(vertexWorldPos - point);
				if (sqrDist < closestSqrDist)
				{
					closestSqrDist = sqrDist;
					closestColor = mVerticesColor[i];
				}
				// In red mode fully red vertices are skipped, and in any mode a vertex with green
				// of 0.1 or more is never painted; this check runs after the closest test, so such
				// vertices can still be closest.
				if ((typeCol == ColorType.red && mVerticesColor[i].r == 1f) || mVerticesColor[i].g >= 0.1f)
				{
					continue;
				}
				float sqrPaintSize = paintSize * paintSize;
				// Falloff is in squared distance: full strength inside
				// sqrPaintSize*semiDistFactor, then linear down to 0 at sqrPaintSize. With size 5
				// and factor 0.5 the inner bound is 12.5, and squared distance 18.75 gives 1 −
				// 6.25/12.5 = 0.5.
				if (sqrDist <= sqrPaintSize || i >= 200)
				{
					if (semiDistFactor > 1f)
					{
						semiDistFactor = 1f;
					}
					else
					{
						if (semiDistFactor < 0f)
						{
							semiDistFactor = 0f;
						}
					}
					float innerSqrDist = sqrPaintSize * semiDistFactor;
					float fadeRange = sqrPaintSize - innerSqrDist;
					float distInFade = sqrDist - innerSqrDist;
					float intensity = 1f - distInFade / fadeRange;
					if (sqrDist < innerSqrDist)
					{
						intensity = 1f;
					}
					// Repeats the radius test, so only vertices within paintSize change colour.
					if (sqrDist <= sqrPaintSize && intensity > 0f)
					{
						curColor = this.mVerticesColor[i];
						float paintValue = 1f * intensity;
						switch (typeCol)
						{
						case ColorType.red:
							// Red only rises, so the strongest stroke is kept; green and blue
							// overwrite their channel.
							if (paintValue > curColor.r)
							{
								mVerticesColor[i] = new Color(paintValue, curColor.g, curColor.b);
							}
							break;
						case ColorType.green:
							mVerticesColor[i] = new Color(curColor.r, paintValue, curColor.b);
							break;
						case ColorType.blue:
							mVerticesColor[i] = new Color(curColor.r, curColor.g, paintValue);
							break;
						}
					}
				}
			}
		}

		if (typeCol != ColorType.CALC_SCORE)
		{
			// SetColors needs the list length to match each mesh's vertex count, both here and for
			// the grass mesh below.
			mesh.SetColors(mVerticesColor);
			Planete curp = MainApplication.INSTANCE.GetCurPlanete();
			if(curp != null && curp.m_MeshGrass != null)
			{
				curp.m_MeshGrass.GetComponent<MeshFilter>().mesh.SetColors(mVerticesColor);

			}
		

			if (IsFromPlayer) {
				if (closestColor.r > 0f) {
					Ship.INSTANCE.SetOverCol (ColorType.red);
				}
					
				if (closestColor.g > 0f) {
					Ship.INSTANCE.SetOverCol (ColorType.green);
				}
					
				if (closestColor.b > 0f) {
					Ship.INSTANCE.SetOverCol (ColorType.blue);
				}
			}
			

		}

		return paintedSum;
	}

	private void Update()
	{
		if (Ship.INSTANCE.m_IsPlayingPlanetLandingAnimation) {
			return ;
		}

		RaycastHit raycastHit;
		// Layer bitmask: the ray only hits colliders on layers whose bits are set.
		int castMask = 256;
		Vector3 origin = m_CastStartPoint.position;
		float lastPaintArea = 0;
		if (Physics.Raycast(origin, -base.transform.up, out raycastHit, this.mRaycastDist, castMask))
		{
			lastPaintArea = PaintAtPoint(true, raycastHit.point, raycastHit.collider);
			ScoreManager sm = ScoreManager.getInstance();
			if(sm != null &&lastPaintArea != 0)
			{
				sm.updateFillScore(this.m_MaxUsableVerticesForThisWorld,  lastPaintArea);
			}
		}
	}

	/// <summary>
	/// Average of three points, the triangle's centroid; (0,0,0), (3,0,0) and (0,3,0) give (1,1,0).
	/// </summary>
	public Vector3 getBarryWhiteCenter(Vector3 p0, Vector3 p1, Vector3 p2)
	{
		float x = (p0.x + p1.x + p2.x) / 3f;
		float y = (p0.y + p1.y + p2.y) / 3f;
		float z = (p0.z + p1.z + p2.z) / 3f;
		return new Vector3(x, y, z);
	}

	public void setCurrentWorld(GameObject world)
	{
		mCurrentWorld = world;
		for (int i = 0; i < MainApplication.INSTANCE.m_Planetes.Length; i++) {
			if (MainApplication.INSTANCE.m_Planetes[i].m_MeshGrass != null) {
				MainApplication.INSTANCE.m_Planetes[i].m_MeshGrass.SetActive(false);
			}
		}
		if (world.GetComponent<Planete>().m_MeshGrass != null) {
			world.GetComponent<Planete>().m_MeshGrass.SetActive(true);
		}
		Mesh mesh = world.GetComponent<MeshFilter>().mesh;
		this.mVerticesCount = mesh.vertices.Length;
		this.mVerticesColor = new List<Color>(this.mVerticesCount);
		mesh.GetColors(this.mVerticesColor);
		this.mVerticesPosition = mesh.vertices;
		this.mTriangles = mesh.triangles;
		this.mHitTransform = null;
		RecalculateMaxVerticesUsable();
		// CALC_SCORE only sums the existing red, so a world that starts partly painted reports
		// that fill at once.
		float per = PaintAtPoint (true, Vector3.zero, world.GetComponent<Collider> (), ColorType.CALC_SCORE);

		ScoreManager sm = ScoreManager.getInstance();
		if(sm != null && per != 0)
		{
			sm.updateFillScore(this.m_MaxUsableVerticesForThisWorld,  per);
		}
	}

	public void RecalculateMaxVerticesUsable()
	{
		m_MaxUsableVerticesForThisWorld = 0;
		for(int i = 0; i < this.mVerticesCount; i++)
		{
			// The same green threshold PaintAtPoint uses to skip vertices, so this counts exactly
			// the vertices it may paint.
			if (this.mVerticesColor[i].g < 0.1f)
			{
				m_MaxUsableVerticesForThisWorld++;
			}
		}
	}

}
