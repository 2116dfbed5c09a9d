using UnityEngine;


/// <summary>
/// R replaces the tagged "bob" with a fresh prefab at respawnTarget, and T teleports the existing
/// one there.
/// </summary>
public class RespawnBob: MonoBehaviour
{
    [Header("Input R function")]
    public GameObject bob;
    public GameObject bobPrefab;

    [Header("Input T function")]
    public Transform player;
    public Rigidbody playerRb;

    [Header("Spawn point")]
    public Transform respawnTarget;
    // Start is called before the first frame update
    void Start()
    {
        bob = GameObject.FindWithTag("bob");
        player = GameObject.FindWithTag("bob").GetComponent<Transform>();
        playerRb = GameObject.FindWithTag("bob").GetComponent<Rigidbody>();
    }

    // Update is called once per frame
    void Update()
    {
        // Redoes the lookups while any reference is missing, for example after R destroys bob, so
        // the new instance is picked up on a later frame.
        if (bob == null || player == null || playerRb == null)
        {
            Start();
        }
        if (Input.GetKeyDown("r"))
        {
            DestroyBob();
            Instantiate(bobPrefab, respawnTarget.transform.position,respawnTarget.transform.rotation);
        }

        // Destroy only takes effect at the end of the frame, so bob is still non-null here on the
        // frame R is pressed.
        if (bob != null && Input.GetKeyDown("r"))
        {
            Debug.Log("impossible de créer un nouveau bob");
        }

        if (Input.GetKeyDown("t"))
        {
            player.transform.position = respawnTarget.transform.position;
            player.transform.rotation = respawnTarget.transform.rotation;
            playerRb.velocity = playerRb.velocity.normalized * 0f;
        }

    }
  private void DestroyBob()
    {
        Destroy(bob);
    }

    void FixedUpdate()
    {
        // GetKeyDown is frame-scoped, so this clears velocity only if a physics step runs in the
        // same frame as the T press; Update clears it again with the teleport.
        if (Input.GetKeyDown("t"))
        {
            playerRb.velocity = playerRb.velocity.normalized * 0f;
        }
    }
}
