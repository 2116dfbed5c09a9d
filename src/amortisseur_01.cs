/*
 * Simulates one wheel as a raycast spring. Each physics step it casts down from the wheel and
 * turns the hit distance into spring and damper forces, plus a drag that grows with forward wheel
 * speed and a push set by input. It applies them all to the root rigidbody at the contact point.
 * Update eases the wheel's yaw toward steerAngle, which CarController_01 sets, and recomputes the
 * length limits FixedUpdate uses. Input actions only set the push Fy or freeze the body, and
 * groundTouch and the target transform report contact to other code.
 */
using UnityEngine;
using UnityEngine.InputSystem;

public class amortisseur_01 : MonoBehaviour
{
    /// <summary>
    /// restLength ± springTravel bounds the spring: with 0.4 and 0.15 it ranges from 0.25 to 0.55
    /// m.
    /// </summary>
    [Header("Suspension")]
    public float restLength = 0.4f;
    public float springTravel = 0.15f;
    public float springStiffness = 15000f;
    public float damperStiffness = 800f;
    /// <summary>
    /// A rate rather than a duration: Update closes steerTime × deltaTime of the remaining gap each
    /// frame.
    /// </summary>
    public float steerTime = 8f;

    [Header("Wheel")]
    public float wheelRadius = 0.1f;
    /// <summary>
    /// Scales the drag Fx along the wheel's forward axis.
    /// </summary>
    public float indiceAdherence = 2f;

    /// <summary>
    /// Taken from the root object, so this wheel must sit under the rigidbody it pushes.
    /// </summary>
    private Rigidbody rb;
    /// <summary>
    /// Moved to the contact point, or to the far end of the ray when nothing is hit.
    /// </summary>
    public Transform target;

    public bool wheelFrontLeft;
    public bool wheelFrontRight;
    public bool wheelRearLeft;
    public bool wheelRearRight;

    private float minLength;
    private Vector3 minLengthVector;
    private float maxLength;
    private Vector3 maxLengthVector;
    private float lastLength;
    private float springLength;
    private float springVelocity;
    private float springForce;
    private float damperForce;

    [Header("Steering")]
    public float steerAngle;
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

    /// <summary>
    /// acceleration and freinage are the force sizes the input handlers copy into Fy.
    /// </summary>
    [Header("Tests")]
    public float distancePercentage;
    public float rayLength;
    public bool groundTouch;
    public float acceleration;
    public float freinage;

    private void Awake()
    {
        //Control setup
        controls = new PlayerControls();

        // Handlers are attached once here; Unity runs Awake before OnEnable, so controls exists
        // when it is enabled.
        controls.Gameplay.acceleration.performed += ctx => Acceleration();
        controls.Gameplay.acceleration.canceled += ctx => AccelerationRelease();

        controls.Gameplay.freinage.performed += ctx => Freinage();
        controls.Gameplay.freinage.canceled += ctx => FreinageRelease();

        controls.Gameplay.freinAMain.performed += ctx => FreinAMain();
        controls.Gameplay.freinAMain.canceled += ctx => FreinAMainRelease();

    }

    private void OnEnable()
    {
        controls.Enable();
    }

    private void OnDisable()
    {
        controls.Disable();
    }

    private void Start()
    {
        rb = transform.root.GetComponent<Rigidbody>();
    }

    private void Update()
    {
        // Steering
        wheelAngle = Mathf.Lerp(wheelAngle, steerAngle, steerTime * Time.deltaTime);
        // Example: at 60 fps with steerTime 8, each frame closes about 13% of the gap to
        // steerAngle.
        transform.localRotation = Quaternion.Euler(Vector3.up * wheelAngle);

        // Suspension
        minLength = restLength - springTravel;
        // FixedUpdate uses these limits; until Update has run once they are zero.
        maxLength = restLength + springTravel;
        minLengthVector = new Vector3(0.0f, minLength, 0.0f);
        maxLengthVector = new Vector3(0.0f, maxLength, 0.0f);
    }

    private void FixedUpdate()
    {
        ray = new Ray(transform.position, -transform.up);
        // With the default values, maxLength is 0.55 and the ray reaches 0.65 m.
        rayLength = maxLength + wheelRadius;

        if (Physics.Raycast(ray, out hit, rayLength))
        {
            //Affectation de la valeur distance normalisé sur le raycast
            distancePercentage = 1 - (hit.distance / (maxLength + wheelRadius));
            // Example: a hit at 0.45 m gives 1 − 0.45/0.65 ≈ 0.31; nearer ground gives a larger
            // factor, which scales the spring force.
            distancePercentage = Mathf.Clamp(distancePercentage, 0.0f, 1.0f);

            //Le test d'existance d'un Raycast renvoit TRUE car les roues touchent le sol, on l'active
            groundTouch = true;

            //Le point de l'impact reçoit une position target
            target.position = hit.point;
            
            //Creation de la suspension
            lastLength = springLength;
            // Same example: 0.45 − 0.1 = 0.35 m, inside 0.25..0.55.
            springLength = hit.distance - wheelRadius;
            springLength = Mathf.Clamp(springLength, minLength, maxLength);
            // lastLength starts at zero, so the first contact starts from this length instead.
            if (lastLength == 0)
            {
                lastLength = springLength;
            }
            // Positive while the spring shortens, so the damper adds to the spring push on
            // compression and subtracts on extension. Continuing the example, the spring force is
            // 15000 × 0.31 × (0.4 − 0.35) ≈ 231 N.
            springVelocity = (lastLength - springLength) / Time.fixedDeltaTime;

            //Creation du spring force
            springForce = springStiffness * distancePercentage * (restLength - springLength);

            //Creation du dampter force
            damperForce = damperStiffness * springVelocity;

            //Creation du vecteur suspension
            suspensionForce = (springForce + damperForce) * transform.up;

            //Creation du vecteur wheelVelocityLS
            wheelVelocityLS = transform.InverseTransformDirection(rb.GetPointVelocity(hit.point));
            // Fx grows with the wheel's forward speed and with springForce and is applied along
            // −forward, opposing forward travel; when the spring is longer than restLength,
            // springForce and Fx change sign.
            Fx = wheelVelocityLS.z * indiceAdherence * springForce;
            

            //Applications des forces acceleration + suspension + velocity loss
            rb.AddForceAtPosition(suspensionForce + Fy * -transform.right + Fx * -transform.forward, hit.point);

            

        }
        else
        {

            //Le raycast n'existe pas, on desactive groundTouch
            groundTouch = false;

            if (!groundTouch)
            {
                // Places the target maxLength + wheelRadius below the wheel, at the end of the
                // ray.
                target.position = ray.origin + -transform.up * rayLength;
            }

            

        }
    }

    //Fonction avec Input System
    private void Acceleration()
    {
        Debug.Log("acceleration");
        // Fy is applied in FixedUpdate along the wheel's −right axis, and only while the ray hits
        // ground.
        Fy = 1f * acceleration;
        

    }

    private void AccelerationRelease()
    {
        Debug.Log("release acceleration");

        // A brake still held takes over again.
        Fy = controls.Gameplay.freinage.IsPressed() ? -1f * freinage : 0f * acceleration;

    }

    private void Freinage()
    {
        Debug.Log("freinage");
        // Pressing the brake overrides a held accelerator until one of them is released.
        Fy = -1f * freinage;
    }

    private void FreinageRelease()
    {
        Debug.Log("release freinage");
        // An accelerator still held drives again.
        Fy = controls.Gameplay.acceleration.IsPressed() ? 1f * acceleration : 0f * freinage;
    }

    private void FreinAMain()
    {
        Debug.Log("frein velocity");
        // Zeroes velocity, then makes the body kinematic so forces and gravity stop moving it
        // while the button is held.
        rb.velocity = rb.velocity.normalized * 0.0f;
        rb.isKinematic = true;
    }

    private void FreinAMainRelease()
    {
        Debug.Log("release frein velocity");

        // Physics resumes from rest, because velocity was zeroed on press.
        rb.isKinematic = false;
    }





    private void OnDrawGizmos()
    {
        // Draws the full ray reach as last computed in FixedUpdate.
        Debug.DrawRay(transform.position, -transform.up * rayLength, Color.blue);
    }



}
