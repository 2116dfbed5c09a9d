using UnityEngine;

public class rayTest : MonoBehaviour
{
    private RaycastHit hit;

    void FixedUpdate()
    {
        // Casts 2 units along world forward from localPosition, which equals the world position
        // only when the object has no parent.
        Physics.Raycast(transform.localPosition,transform.forward,out hit,2);
        
    }

    private void OnDrawGizmos()
    {
        Debug.DrawLine(transform.localPosition, transform.localPosition + transform.forward * 2,Color.red);
    }
}
