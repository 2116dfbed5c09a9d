using UnityEngine;

public class rayTest : MonoBehaviour
{
    private RaycastHit hit;

    void FixedUpdate()
    {
        // Casts 2 units along its forward from its world position.
        Physics.Raycast(transform.position,transform.forward,out hit,2);
        
    }

    private void OnDrawGizmos()
    {
        Debug.DrawLine(transform.position, transform.position + transform.forward * 2,Color.red);
    }
}
