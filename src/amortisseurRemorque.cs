/*
 * Simulates one trailer wheel with a raycast suspension that pushes on the root rigidbody. Awake
 * binds the acceleration and braking actions to callbacks that set the drive force Fy. Update
 * eases the steering angle, derives the spring limits and copies the attached flag from the
 * ConfJointTest found on the chariot-tagged object. FixedUpdate casts down from the wheel,
 * computes the spring, damper and rolling forces and applies them at the contact point. The
 * suspension force is present only while attached.
 */
using UnityEngine;
using UnityEngine.InputSystem;

public class amortisseurRemorque : MonoBehaviour
{
    /// <summary>
    /// This is the root object's rigidbody, and every force is applied to it rather than to this
    /// wheel's own object.
    /// </summary>
    private Rigidbody rb;

    public Transform target;
    public ConfJointTest attached;
    public bool newAttached;

    public bool wheelFrontLeft;
    public bool wheelFrontRight;
    public bool wheelRearLeft;
    public bool wheelRearRight;


    [Header("Suspension")]
    public float restLength = 0.3f;//longueur neutre du ressort
    public float springTravel = 0.15f;//longueur max de la compression du ressort
    public float springStiffness = 2000f;//raideur du ressort
    public float damperStiffness = 150f;//raideur amortisseur
    public float steerTime = 8f;
    private float minLength;//Longueur min de compression
    private Vector3 minLengthVector;//Le Vecteur3 pour la position de target en fonction du minLength
    private float maxLength;//longuer max du ressort en extension
    private Vector3 maxLengthVector;//vecteur max pour l'extension du ressort
    private float lastLength;//derniere longueur sauvegardé (avant la longueur actuelle)
    private float springLength;//ongueur actuelle du ressort
    private float springVelocity;//vitese de compression/extension
    private float springForce;
    private float damperForce;


    [Header("Wheel")]
    public float wheelRadius = 0.1f;
    public float indiceAdherence = 2f;//coef de grip laeteral
    [Header("Steering")]
    public float steerAngle;
    public float freinage = 1000f;
    private Vector3 suspensionForce;
    private Vector3 wheelVelocityLS;
    private float Fx;
    private float Fy;
    private float wheelAngle;

    [Header("Raycast")]
    private RaycastHit hit;
    private Ray ray;

    [Header("Controls")]
    private PlayerControls controls;

    [Header("Tests")]
    public float distancePercentage;
    public float rayLength;
    public bool groundTouch;
    public float acceleration;

    private void Awake()
    {
        controls = new PlayerControls();

        // The callbacks ignore the action context; only the press and release events matter.
        controls.Gameplay.acceleration.performed += _ => Acceleration();
        controls.Gameplay.acceleration.canceled += _ => AccelerationRelease();
        controls.Gameplay.freinage.performed += _ => Freinage();
        controls.Gameplay.freinage.canceled += _ => FreinageRelease();

    }
    private void OnEnable()
    {
        controls.Enable();
    }

    private void OnDisable()
    {
        controls.Disable();
    }

    // Start is called before the first frame update
    void Start()
    {
        rb = transform.root.GetComponent<Rigidbody>();
        // A chariot-tagged object carrying ConfJointTest must exist at Start, because the
        // reference is never refreshed afterwards.
        attached = GameObject.FindGameObjectWithTag("chariot").GetComponent<ConfJointTest>();
        
    }

    // Update is called once per frame
    void Update()
    {
        // This easing depends on frame time: with steerTime 8 and a 0.016 s frame, the angle
        // closes about 13% of the gap to steerAngle each frame.
        wheelAngle = Mathf.Lerp(wheelAngle, steerAngle, steerTime * Time.deltaTime);

        transform.localRotation = Quaternion.Euler(Vector3.up * wheelAngle);
        
        // With the defaults 0.3 and 0.15, the spring works between 0.15 and 0.45.
        minLength = restLength - springTravel;
        maxLength = restLength + springTravel;
        minLengthVector = new Vector3(0, minLength, 0);
        maxLengthVector = new Vector3(0, maxLength, 0);
        newAttached = attached.attached;


    }

    private void FixedUpdate()
    {
        ray = new Ray(transform.position, -transform.up);
        rayLength = maxLength + wheelRadius;

        if (Physics.Raycast(ray, out hit, rayLength))
        {
            // The value is 1 at the wheel origin and 0 at the ray's end; with default lengths the
            // ray is 0.55, so a hit at 0.3 gives about 0.45.
            distancePercentage =  1f - (hit.distance / (maxLength + wheelRadius));
            distancePercentage = Mathf.Clamp(distancePercentage, 0f, 1f);

            groundTouch = true;

            target.position = hit.point;
            target.localRotation = Quaternion.FromToRotation(transform.up, hit.normal);

            lastLength = springLength;
            springLength = hit.distance - wheelRadius;

            springLength = Mathf.Clamp(springLength, minLength, maxLength);
            // lastLength starts at zero, so the first contact starts from this length instead.
            if (lastLength == 0)
            {
                lastLength = springLength;
            }
            // The value is positive while compressing: at a 0.02 s step, shortening by 0.01 gives
            // 0.5, which makes damperForce 75 with the default stiffness.
            springVelocity = (lastLength - springLength) / Time.fixedDeltaTime;
            // Scaling by distancePercentage makes the spring stiffer as the wheel nears the
            // ground; a hit at 0.3 gives length 0.2 and a force of about 2000 × 0.45 × 0.1 ≈ 91.
            springForce = springStiffness * distancePercentage * (restLength - springLength);
            damperForce = damperStiffness * springVelocity;
            if (newAttached)
            {
                suspensionForce = (springForce +damperForce) * transform.up;
            }

            if (!newAttached)
            {
                suspensionForce = Vector3.zero;
            }

            wheelVelocityLS = transform.InverseTransformDirection(rb.GetPointVelocity(hit.point));

            // This resists forward wheel speed in proportion to springForce, which is computed
            // whether or not the wheel is attached.
            Fx = wheelVelocityLS.z * indiceAdherence * springForce;

            // Fy from the input callbacks acts along negative local right, and Fx acts along
            // negative local forward.
            rb.AddForceAtPosition(suspensionForce - transform.right * Fy - transform.forward * Fx, hit.point);
        }
        else
        {
            groundTouch = false;
            // Zeroing rayLength hides the debug ray, and the target is parked half a unit below
            // the wheel.
            rayLength = 0;
            target.position = ray.origin - (transform.up * 0.5f);
        }
    }
    void Acceleration()
    {
        Debug.Log("X");
        Fy = 1f * acceleration;
    }

    void AccelerationRelease()
    {
        Debug.Log("No X");
        // Releasing the accelerator falls back to braking only if the brake is still held and the
        // wheel is attached.
        Fy = controls.Gameplay.freinage.IsPressed() && newAttached ? -1.0f * freinage : 0f * acceleration;
    }

    void Freinage()
    {
        Debug.Log("freinage");
        Fy = -1.0f * freinage;
        // Braking has no effect while the wheel is detached.
        if (!newAttached)
        {
            Fy = 0f * freinage;

        }
    }
    /// <summary>
    /// Clears Fy, or gives it back to the accelerator if that is still held.
    /// </summary>
    void FreinageRelease()
    {
        Debug.Log("freinage");
        Fy = controls.Gameplay.acceleration.IsPressed() ? 1f * acceleration : 0;
    }
    void OnDrawGizmos()
    {
        Debug.DrawRay(transform.position,- transform.up*rayLength, Color.blue);
    }

}
