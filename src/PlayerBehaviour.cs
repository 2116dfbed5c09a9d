using UnityEngine;

/// <summary>
/// Empty placeholder behaviour with no logic yet.
/// </summary>
public class PlayerBehaviour : MonoBehaviour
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
