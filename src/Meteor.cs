/*
 * Moves a body straight toward m_Target on each physics step at m_Speed units per second. When it
 * hits a layer-8 collider that reports a contact, it paints green at the first contact point
 * through the ship's GetVertexCast and destroys itself.
 */
using UnityEngine;

public class Meteor : MonoBehaviour
{
	public Transform m_Target;

	private Rigidbody m_Rigidbody;

	public bool m_Friendly = true;
	public float mPaintSize = 1.0f;
	public float mSemiDistFactor = 0.5f;
	public float m_Speed = 3;

	private void Awake() {
		m_Rigidbody = GetComponent<Rigidbody>();
	}

	void OnCollisionEnter( Collision collision ) {
		if (collision.gameObject.layer == 8) {
			GetVertexCast curVertexCast = Ship.INSTANCE.GetComponent<GetVertexCast>();
			if (collision.contacts.Length > 0) {
				curVertexCast.PaintAtPoint( false, collision.contacts[ 0 ].point, collision.collider, ColorType.green, mPaintSize, mSemiDistFactor );
				Destroy( this.gameObject );
			}
		}
	}

	void FixedUpdate() {
		Vector3 vecDir = m_Target.position - transform.position;
		vecDir.Normalize();
		// Inside FixedUpdate, Time.deltaTime returns the fixed step, so the speed is in units per
		// second.
		m_Rigidbody.MovePosition( transform.position + vecDir * m_Speed * Time.deltaTime );
	}
}
