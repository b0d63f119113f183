/*
 * Turns child towards target within the plane through this object perpendicular to its up axis, so
 * child only yaws relative to this object.
 */
using UnityEngine;

public class lookat : MonoBehaviour
{

    public Transform target;
    public Transform child;

    float m_DistFloor = 0.1f;

    // Use this for initialization
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        if (child == null || target == null) return;

        // Closer than 0.1 units, the last orientation is kept.
        if(Vector3.Distance(target.position, transform.position) < m_DistFloor)
        {
            return;
        }

        Vector3 lDirection = target.position - transform.position;
        // A target 3 above and 4 ahead is aimed at as if 4 ahead at this object's height.
        Vector3 lProject = Vector3.Project(lDirection, transform.up);


        Vector3 lTargetPos = target.position - lProject;



        child.transform.LookAt(lTargetPos);

    }
}
