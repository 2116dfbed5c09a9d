using UnityEngine;

/// <summary>
/// Raycast suspension: a spring proportional to compression plus a damper on vertical contact
/// speed, applied to the parent body at the contact point.
/// </summary>
public class Raycast_04 : MonoBehaviour
{
    public float rayLengh = 10f;
    public float radius = 1f;
    public float maxSuspension = 0.2f;
    public float spring= 100;
    public Vector3 destination;
    public Vector3 downwards;
    public float damper;
    private Rigidbody parent;
    public Transform target;
    private bool grounded;

    // Start is called before the first frame update
    void Start()
    {
        // GetComponentInParent also checks this object itself first.
        parent = GetComponentInParent<Rigidbody>();
    }

    // Update is called once per frame
    void Update()
    {
        
    }
    
    void FixedUpdate() {
        grounded = false;
        downwards = transform.TransformDirection(- Vector3.up);

        RaycastHit hit;

        if ( Physics.Raycast( transform.position, downwards, out hit, radius + maxSuspension ) )
        {
            grounded = true;

            Vector3 contactPointVelocity = parent.GetPointVelocity(hit.point);

            // Compression fraction: 0 at the ray tip, 1 at the origin. With radius 1,
            // maxSuspension 0.2 and a hit at 0.9, 0.9 / 1.2 = 0.75 gives compression = 0.25.
            float compression = hit.distance / ( maxSuspension + radius );
            compression = (-compression) + 1;

            Vector3 springForce = ((-downwards)*compression )* spring;
            Vector3 localVelocity = transform.InverseTransformDirection(contactPointVelocity);
            // Only the local Y speed is kept, so the damper acts on vertical motion alone.
            localVelocity.z = localVelocity.x = 0;
            Vector3 damperForce = transform.TransformDirection( localVelocity ) * -damper;

            Vector3 suspensionForce = springForce + damperForce;

            // The X velocity is taken in the parent's frame but re-expressed in this transform's
            // frame, then taken from the force so that it resists the slide.
            localVelocity = parent.transform.InverseTransformDirection(contactPointVelocity);
            localVelocity.y = 0;
            localVelocity.z = 0;
            localVelocity = transform.TransformDirection(localVelocity);

            parent.AddForceAtPosition( suspensionForce-localVelocity , hit.point );

            Debug.Log(grounded);
        }
         else
        {
            Debug.Log(grounded);
        }
    }
     private void OnDrawGizmos()
     {
        Gizmos.color = Color.red;
        Vector3 direction1 = transform.TransformDirection(- Vector3.up) * radius;
        Gizmos.DrawRay(transform.position, direction1 );

        Gizmos.color = Color.green;
        Vector3 direction2 = transform.TransformDirection(- Vector3.up) * maxSuspension;
        // This offset is along world Y, whereas the ray uses local down.
        Gizmos.DrawRay(new Vector3(transform.position.x , transform.position.y - radius ,transform.position.z), direction2 );

        Gizmos.color = Color.yellow;
        Gizmos.DrawSphere(transform.position + downwards,0.1f);
     }
}
