/*
 * On each physics step in which a downward raycast within rayLength hits, pushes the root
 * rigidbody up at the hit point with numFpforce and sets its velocity to numVforce along this
 * object's up.
 */
using UnityEngine;

public class amortisseur_02 : MonoBehaviour
{
    public float numVforce = 10f;
    public float numFpforce = 1f;
    public float rayLength = 0.5f;

    private Rigidbody rb;

    public Vector3  vForce;
    public Vector3 fpForce;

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
        ray = new Ray(transform.position, -transform.up);

        if(Physics.Raycast(ray,out hit, rayLength)){
            fpForce = numFpforce * transform.up;
            rb.AddForceAtPosition(fpForce,hit.point);
            // The whole velocity is replaced on every grounded step, so any motion along other
            // axes is discarded.
            rb.velocity = transform.up * numVforce;
        }
        Debug.DrawRay(ray.origin, ray.direction * rayLength, Color.blue);
    }
    void OnDrawGizmos()
    {
        Gizmos.color = Color.red;
        Gizmos.DrawSphere(hit.point,0.01f);


    }
}
