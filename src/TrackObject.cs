using UnityEngine;

/// <summary>
/// Component with no behaviour; adding it changes nothing.
/// </summary>
public class TrackObject : MonoBehaviour
{
    
    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        
    }
}
