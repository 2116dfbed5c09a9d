using UnityEngine;

public class MaskObject : MonoBehaviour
{
    // Start is called before the first frame update
    void Start()
    {
        // Render queue 3002 sits just past the Transparent queue (3000), so this mesh draws after
        // ordinary transparent geometry.
        gameObject.GetComponent<MeshRenderer>().material.renderQueue = 3002;
    }

}
