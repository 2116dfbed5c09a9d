using UnityEngine;

public class masterSystem : MonoBehaviour
{

    public GameObject bob;
    public GameObject bobPrefab;

    public GameObject cameraTps;
    public GameObject cameraHelico;
    public GameObject cameraPatin;
    public GameObject cameraFps;

    // Start is called before the first frame update
    void Start()
    {
        //Tag du bob principal
        bob = GameObject.FindWithTag("bob");
        // The scene car is replaced by a fresh prefab instance at the origin.
        Debug.Log("Original bob is find");
        //On le destroy
        DestroyBob();
        Debug.Log("Original bob is desrtoy");
        //On lui de bob le prend
        Instantiate(bobPrefab, Vector3.zero, Quaternion.identity);
        Debug.Log("bob is now a Clone");

    }

    // Update is called once per frame
    void Update()
    {
        //il cherche le prefab clone bob
        if (bob == null)
        {
            //Je retrouve bob
            bob = GameObject.FindWithTag("bob");

            Debug.Log("Then we check if Clone bob is here");

        }
        // If any camera is missing, all four are looked up again by tag.
        if(cameraTps == null || cameraHelico == null || cameraPatin == null || cameraFps == null)
        {
            cameraTps = GameObject.FindWithTag("cameraTps");
            cameraHelico = GameObject.FindWithTag("cameraHelico");
            cameraPatin = GameObject.FindWithTag("cameraPatin");
            cameraFps = GameObject.FindWithTag("cameraFPS");
            Debug.Log("Cameras are here");
        }
      
    }

    void DestroyBob()
    {

        Destroy(bob);

    }
}
