/*
 * Each physics step, moves the object from Vertical and Horizontal input, casts 2 units down its
 * local axis, and places objectToPlace on the hit point, turned toward the surface normal.
 */
using UnityEngine;

public class Raycast_02 : MonoBehaviour
{
    public float speed = 1f;
    public float smoothNormalRotation = 90;
    public Transform objectToPlace;
    public float speedNormal;
    public Quaternion currentRotation;

    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        
    }

    void FixedUpdate()
    {
        //Update position (forward, strafe)
        float forward = Input.GetAxis("Vertical") * speed * Time.deltaTime;
        float strafe = Input.GetAxis("Horizontal") * speed * Time.deltaTime;
        // Vertical input drives local -X and Horizontal input drives local +Z.
        transform.Translate(-forward, 0.0f, strafe);

        float rotationStep = speedNormal * Time.deltaTime;

        //Raycast
        float rayLength = 2f;

        Ray ray = new Ray(transform.position, -transform.up);
        RaycastHit hit;
        if (Physics.Raycast(ray, out hit, rayLength))
        {
            currentRotation = Quaternion.FromToRotation(Vector3.up, hit.normal);
            objectToPlace.position = hit.point;
            // The Lerp fraction is speedNormal * deltaTime, clamped to 0..1; with speedNormal 5
            // and a 0.02 s step, each step closes 10% of the remaining rotation.
            objectToPlace.rotation = Quaternion.Lerp(objectToPlace.rotation, currentRotation, rotationStep);
            Debug.DrawLine(ray.origin, hit.point, Color.red);
        }
        else
        {
            Debug.DrawLine(ray.origin, ray.origin + (ray.direction * rayLength), Color.green);
        }

    }
}
