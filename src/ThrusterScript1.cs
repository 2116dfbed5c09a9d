/*
 * Each physics step, every thruster transform casts down its own axis for up to thrusterDistance,
 * and a hit pushes the body along the body's up axis at that thruster, harder the closer the
 * ground is. The loop also writes the global Physics.gravity, which affects every rigidbody in the
 * scene, so thrusters processed later overwrite what earlier ones set. The point fields keep the
 * last thruster's ray markers for the gizmos.
 */
using UnityEngine;

public class ThrusterScript1 : MonoBehaviour
{
    public float thrusterStrength;
    public float thrusterDistance;
    public float distancePercentage;
    public float dampStiffness;
    public float stability = 0.3f;
    public float speed = 2f;
    public Transform[] thrusters;
    public Transform[] targets;

    private Rigidbody rb;
    private RaycastHit hit;
    private Ray ray;
    private Transform tr;
    public float inputV;
    public Vector3 force;
    public Vector3 velocityUpdate;
    public Vector3 lastPosition;
    public float yellowPoint, redPoint, cyanPoint;
    public float currentPoint;
    public float distCyanYellow;
    public float distCyanRed;
    public float speedToReach;
    public Vector3 yellowPointVct;
    public Vector3 redPointVct;
    public Vector3 cyanPointVct;
    public Vector3 currentPointVct;

    private void Start()
    {
        rb = GetComponent<Rigidbody>();
        tr = GetComponent<Transform>();
    }

    private void FixedUpdate()
    {
        foreach (Transform t in thrusters)
        {
            yellowPoint = 0;
            redPoint = -1;
            cyanPoint = -0.5f;
            yellowPointVct = t.position;
            redPointVct = t.position - t.up * thrusterDistance;
            cyanPointVct = t.position - t.up * (thrusterDistance / 2);
            ray = new Ray(t.position, -t.up);

            if (Physics.Raycast(ray, out hit, thrusterDistance))
            {
                currentPointVct = hit.point;
                // This is 1 at the thruster and 0 at the ray tip: with thrusterDistance 2 and a
                // hit at 0.5, 1 - 0.25 = 0.75.
                distancePercentage = 1 - (hit.distance / thrusterDistance);
                Vector3 appliedT = transform.up * thrusterStrength * distancePercentage;
                // Scaling by fixedDeltaTime and mass makes the force proportional to mass, so the
                // resulting lift acceleration does not depend on the body's mass.
                appliedT = appliedT * Time.fixedDeltaTime * rb.mass;
                rb.AddForceAtPosition(appliedT, t.position);

                // Reached when the ground is at or beyond half the ray, the cyan marker; gravity
                // and velocity are then zeroed, and a later thruster that misses restores gravity
                // to 9.8 downward.
                if (distancePercentage <= 0.5f) 
                {
                    Debug.Log("= 0.5f");
                    Physics.gravity = Vector3.zero;
                    rb.velocity = Vector3.zero;
                }

                Debug.DrawLine(ray.origin, hit.point, Color.blue);
                Debug.DrawLine(hit.point, t.position - t.up * thrusterDistance, Color.cyan);
                Debug.Log("gravity =" + Physics.gravity);
                Debug.Log("velocity magnitude =" + rb.velocity.magnitude);
                Debug.Log("velocity =" + rb.velocity); 
                Debug.Log("rb.Mass =" + rb.mass);
                Debug.Log("distancePercentage =" + distancePercentage);
                Debug.Log("hit.distance =" + hit.distance);
                Debug.Log("thrusterDistance =" + thrusterDistance);
            }
            else
            {
                Physics.gravity = (Vector3.down * 9.8f);
                rb.velocity = rb.velocity;
            }
        }
    }

	 private void OnDrawGizmos()
	 {
        foreach (Transform t in thrusters)
        {
            Gizmos.color = Color.yellow;
            // The sphere positions are fields overwritten for each thruster, so every pass of this
            // loop draws the last thruster's markers.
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
