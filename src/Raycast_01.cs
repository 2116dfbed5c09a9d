/*
 * Each frame, casts a 10-unit ray along the object's up axis and steps the object toward target
 * while something is hit, otherwise back toward origin.
 */
using UnityEngine;

public class Raycast_01 : MonoBehaviour
{
    public float speed = 1f;
    public Vector3 target;
    public Vector3 current;
    public Vector3 origin;
    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        current = transform.position;
        Ray ray = new Ray(transform.position, transform.up);
        RaycastHit hit;

        if (Physics.Raycast(ray, out hit, 10))
        {
            // MoveTowards caps each step at speed * deltaTime, so speed is in units per second and
            // the position never overshoots target.
            transform.position = Vector3.MoveTowards(current, target, (speed * Time.deltaTime));
            Debug.DrawLine(ray.origin, hit.point, Color.red);
        }
        else
        {
            Debug.DrawLine(ray.origin, ray.origin + (ray.direction * 10), Color.green);
            transform.position = Vector3.MoveTowards(current, origin, (speed * Time.deltaTime)); 
        }
    }
}
