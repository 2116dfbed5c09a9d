/*
 * Converts destination from local to world space in three ways every frame, then draws the three
 * results and a downward ray as gizmos.
 */
using UnityEngine;

public class transformLocalToWorld_01 : MonoBehaviour
{
    public Vector3 destination;
    public Vector3 Vpoint;
    public Vector3 Vvector;
    public Vector3 Vdirection;
    public Transform target;
    bool grounded; 

    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        // TransformPoint applies position, rotation and scale; TransformVector drops position;
        // TransformDirection keeps only rotation, so it preserves length.
        Vpoint = transform.TransformPoint(destination);
        Vvector = transform.TransformVector(destination);
        Vdirection = transform.TransformDirection(destination);
    }

    public float rayLengh = 10;
    public float radius = 1;
    public float maxSuspension = 0.2f;

    void FixedUpdate()
    {
        
    }
    void OnDrawGizmos()
    {
        Gizmos.color = Color.red;
        // Because TransformDirection ignores scale, the drawn ray is always rayLengh world units
        // long.
        Vector3 direction = transform.TransformDirection(-Vector3.up) * rayLengh ;
        
        Gizmos.DrawRay(transform.position, direction);
        Gizmos.color = Color.cyan;
        Gizmos.DrawSphere(Vpoint, 0.1f);
        Gizmos.color = Color.magenta;
        Gizmos.DrawSphere(Vvector, 0.1f);
        Gizmos.color = Color.yellow;
        Gizmos.DrawSphere(Vdirection, 0.1f);
    }
}
