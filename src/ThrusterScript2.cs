/*
 * Each frame, reads Vertical input while the last ground check succeeded and turns it into a
 * world-space offset, which FixedUpdate applies by translating the transform directly before
 * deriving a velocity from the position change. Each physics step also casts down every thruster's
 * axis for thrustLength. groundHit and the marker fields end up holding the last thruster's
 * result, and groundHit gates input on the next frame.
 */
using UnityEngine;

public class ThrusterScript2 : MonoBehaviour
{
    public float groundDistance;
    public bool groundHit;
    public Transform[] thrusters;
    public float thrustLength;
    private Rigidbody rb;
    private RaycastHit hit;
    private Ray ray;
    private Vector3 myGravity;
    private Transform tr;
    public float inputV;
    public Vector3 force;
    public Vector3 velocityUpdate;
    public Vector3 lastPosition;
    public Vector3 yellowPointVct;
    public Vector3 redPointVct;
    public Vector3 cyanPointVct;
    public Vector3 currentPointVct;

    private void Start()
    {
        rb = GetComponent<Rigidbody>();
        tr = GetComponent<Transform>();
    }

    private void Update()
    {
        if (groundHit == true)
        {
            inputV = Input.GetAxis("Vertical");
            // When groundHit is false, force keeps its last value, so the object keeps moving at
            // that rate.
            force = -Vector3.right * inputV * 0.5f;
        }

        Debug.Log("Velocity = " + velocityUpdate);
    }

    private void FixedUpdate()
    {
        // The offset is not scaled by time: inputV 1 gives 0.5 units per step, which is 25 units
        // per second at a 0.02 s step.
        tr.Translate(force, Space.World);
        // Inside FixedUpdate, Time.deltaTime returns the fixed step, so this is in units per
        // second.
        velocityUpdate = (transform.position - lastPosition) / Time.deltaTime;
        lastPosition = transform.position;

        foreach (Transform t in thrusters)
        {
            yellowPointVct = t.position;
            redPointVct = t.position - t.up * thrustLength;
            cyanPointVct = t.position - t.up * (thrustLength / 2);
            ray = new Ray(t.position, -t.up);

            if (Physics.Raycast(ray, out hit, thrustLength))
            {
                currentPointVct = hit.point;
                groundDistance = hit.distance;
                groundHit = true;
                Debug.DrawLine(ray.origin, hit.point, Color.blue);
                Debug.DrawLine(hit.point, t.position - t.up * thrustLength, Color.cyan);
                Debug.Log("gravity =" + Physics.gravity);
                Debug.Log("velocity magnitude =" + rb.velocity.magnitude);
                Debug.Log("velocity =" + rb.velocity); 
                Debug.Log("hit.distance =" + hit.distance);
            }
            else
            {
                groundHit = false;
            }
        }
    }

	 private void OnDrawGizmos()
	 {
        foreach (Transform t in thrusters)
        {
            Gizmos.color = Color.yellow;
            Gizmos.DrawSphere(yellowPointVct, 0.04f);
            Gizmos.color = Color.cyan;
            Gizmos.DrawSphere(cyanPointVct, 0.02f);
            Gizmos.color = Color.red;
            Gizmos.DrawSphere(redPointVct, 0.04f);
            Gizmos.color = Color.blue;
            Gizmos.DrawSphere(currentPointVct, 0.02f);
        }
    }
}
