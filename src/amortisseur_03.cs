/*
 * Puts the root rigidbody to sleep on each physics step in which a 0.5-unit downward raycast from
 * this object hits something, and draws that ray and its hit point as gizmos.
 */
using UnityEngine;

public class amortisseur_03 : MonoBehaviour
{
    private float rayLength = 0.5f;
    private Rigidbody rb;

    private RaycastHit hit;
    private Ray ray;
    void Start()
    {
        rb = transform.root.GetComponent<Rigidbody>();
    }

    // Update is called once per frame
    void Update()
    {
        
    }

    void FixedUpdate()
    {
        Vector3 constantGravity = new Vector3(0,(9.81f * rb.mass) / 4,0);
        ray = new Ray(transform.position, -transform.up);

        if (Physics.Raycast(ray, out hit, rayLength))
        {
            // Sleep only pauses the body until the physics engine wakes it again, for example on a
            // new force or contact.
            rb.Sleep();
           

        }

    }
    void OnDrawGizmos()
    {
        Debug.DrawRay(ray.origin, ray.direction * rayLength, Color.blue);
        Gizmos.color = Color.red;
        Gizmos.DrawSphere(hit.point, 0.01f);
    }
}
