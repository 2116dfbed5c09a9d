/*
 * Each physics step, casts 10 units down the object's local axis and, on a hit, snaps the object
 * onto the hit point.
 */
using UnityEngine;

public class Raycast_03 : MonoBehaviour
{
    public float speed = 1f;
    public Vector3 current;
    public Vector3 origin;
    
    // Start is called before the first frame update
    void Start()
    {
        
    }

    void FixedUpdate()
    {
        current = transform.position;
        Ray ray = new Ray(transform.position, -transform.up);
        RaycastHit hit;

        if (Physics.Raycast(ray, out hit, 10))
        {
            transform.position = hit.point;
            // current is overwritten with the hit distance as a Y-only vector, replacing the
            // position stored before the cast.
            current = new Vector3(0,hit.distance,0);
            Debug.DrawLine(ray.origin, hit.point, Color.red);
            Debug.Log(hit.distance);
        }
        else
        {
            Debug.DrawLine(ray.origin, ray.origin + (ray.direction * 10), Color.green);
        }
    }
}
