using UnityEngine;

public class RbMovement : MonoBehaviour
{
    public float speed = 1000f;
    public float mySpeedRotation = 10f;
    public Rigidbody rb;
    public Vector3 movement;
    public float VitesseKmH;

    // Start is called before the first frame update
    void Start()
    {
        rb = GetComponent<Rigidbody>();
    }

    // Update is called once per frame
    void Update()
    {
        // Vertical goes to X and Horizontal to Z; moveCharacter negates both, so up pushes along
        // local -X and right along local +Z, the right-hand side of that heading.
        movement = new Vector3(Input.GetAxis("Vertical"), 0, -Input.GetAxis("Horizontal"));
    }

    void FixedUpdate()
    {
        // Converts m/s to km/h: 10 m/s gives 36 km/h.
        VitesseKmH = rb.velocity.magnitude * 3.6f; 
        moveCharacter(movement);
        float turn = Input.GetAxis("Horizontal") * mySpeedRotation;
        // Rotates the transform directly about world Y, not through the Rigidbody.
        transform.Rotate(0, turn * Time.deltaTime, 0, Space.World);
    }

    void moveCharacter(Vector3 direction)
    {
        rb.AddRelativeForce(direction * -speed);
    }
}
