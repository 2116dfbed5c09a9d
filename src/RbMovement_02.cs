using UnityEngine;

public class RbMovement_02 : MonoBehaviour
{
    public float speed = 50f;
    public float turnSpeed = 50f;
    public float smooth=5f;
    public Rigidbody rb;
    public Vector3 moveVertical;
    public float VitesseKmH;
    public float tiltDistance = 2f;

    public Transform pivotPoint;
    public float pivotPointDistance;

    [Header("centerOfMass")]
    public Transform centerOfMass1;
    public Transform centerOfMass2;
    public Transform centerOfMass3;

    [Header("Controls")]
    private PlayerControls controls;
    private float Fy;
    /// <summary>
    /// Handlers are attached once here; Awake runs before OnEnable, so controls exists when it is
    /// enabled.
    /// </summary>
    void Awake()
    {
        controls = new PlayerControls();
        controls.Gameplay.acceleration.performed += ctx => Acceleration();
        controls.Gameplay.acceleration.canceled += ctx => AccelerationRelease();
        controls.Gameplay.freinage.performed += ctx => Freinage();
        controls.Gameplay.freinage.canceled += ctx => FreinageRelease();
    }

    private void OnEnable() 
    {
        controls.Enable();
    }

    private void OnDisable() 
    {
        controls.Disable();
    }

    private void Acceleration()
    {
        Debug.Log("X");
        Fy = 1;
    }

    private void AccelerationRelease()
    {
        Debug.Log("No X");
        // Releasing one pedal hands Fy to the other one if it is still held.
        Fy = controls.Gameplay.freinage.IsPressed() ? -1 : 0;
    }
    private void Freinage()
    {
        Debug.Log("freinage");
        Fy = -1;
    }

    private void FreinageRelease()
    {
        Debug.Log("freinage");
        Fy = controls.Gameplay.acceleration.IsPressed() ? 1 : 0;
    }

    // Start is called before the first frame update
    void Start()
    {
        rb = GetComponent<Rigidbody>();
    }

    // Update is called once per frame
    void Update()
    {
        moveVertical = new Vector3(Fy, 0, 0);

        // The 0.1 dead zone keeps the pivot centred for small stick input. Otherwise the pivot
        // moves to the turning side.
        if(Input.GetAxis("Horizontal") > 0.1f)
        {
            pivotPoint.localPosition = new Vector3(1, 0.3f, +pivotPointDistance);
        }

        else if(Input.GetAxis("Horizontal") < -0.1f)
        {
            pivotPoint.localPosition = new Vector3(1, 0.3f, - pivotPointDistance);
        }

        else
        {
            pivotPoint.localPosition = new Vector3(1, 0.3f, 0);
        }
    }

    void FixedUpdate()
    {
       moveCharacter(moveVertical);
       
       var desiredAngle = Input.GetAxis("Horizontal") * turnSpeed * Time.deltaTime;
       Quaternion deltaRotation = Quaternion.Euler(0, desiredAngle, 0);
       // Swings the position around the pivot about world Y and turns the heading by the same
       // angle. At turnSpeed 50, full input and a 0.02 step, that is 1 degree per step.
       rb.MovePosition(deltaRotation * (rb.transform.position - pivotPoint.position) + pivotPoint.position);
       rb.transform.rotation = deltaRotation * rb.transform.rotation;
 
        VitesseKmH = rb.velocity.magnitude * 3.6f; 

        // A sum, not an average: three markers at (0,-1,0) give (0,-3,0). Each localPosition is
        // relative to its own parent.
        rb.centerOfMass = centerOfMass1.localPosition + centerOfMass2.localPosition + centerOfMass3.localPosition;
    }

    void moveCharacter(Vector3 force)
    {
        // Negated, so Fy = 1 pushes along local -X.
        rb.AddRelativeForce(force * -speed);
    }
}
