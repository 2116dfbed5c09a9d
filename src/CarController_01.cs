/*
 * Drives a raycast-suspended car body. Each frame it reads steering input, turns it into separate
 * left and right front-wheel angles from a speed-dependent turn radius, hands them to the wheel
 * components, and mirrors each wheel's ground contact into its skid trail. Each physics step it
 * measures and caps speed, sets the rigidbody's center of mass, and applies air-control torque
 * when no wheel touches the ground. It also casts short rays from fifteen detector objects to
 * knock off body panels in fast contacts. The detector, ray and ray-length arrays are built only
 * two seconds after Start by a coroutine, and arraysAreCreated gates all detector raycasts until
 * then. A collision handler marks the player dead on hard, fast impacts.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine.UI;
using UnityEngine;

/// <summary>
/// vitesseKmH is written in FixedUpdate and read by Update, DisplayText and OnCollisionEnter, so
/// those always see the value from the latest physics step.
/// </summary>
public class CarController_01 : MonoBehaviour
{
    /// <summary>
    /// wheelBase, rearTrack and the turn radii feed the Ackermann formula in Update; maxSpeedMS
    /// both caps velocity and scales the turn radius.
    /// </summary>
    [Header("Car specs")]
    public float wheelBase = 2.0f;    // Distance between front and rear wheels (m)
    public float rearTrack = 1.0f;    // Distance between left and right wheels (m)
    public float minTurnRadius = 2f;  // Minimum turn radius (m)
    public float maxTurnRadius = 40f; // Maximum turn radius (m)
    public float maxSpeedMS = 80.0f;  // Max speed (m/s)

    /// <summary>
    /// Speed in km/h above which a detector ray hit breaks a body panel; 130 km/h is about 36 m/s,
    /// compared against the rounded vitesseKmH.
    /// </summary>
    public float speedDepritLimit = 130f;

    /// <summary>
    /// Length of the detector, ray and ray-length arrays. ArraysCreation writes indices 0 to 14
    /// directly and FixedUpdate reads the same fixed indices, so it must be at least 15.
    /// </summary>
    public int arraySize = 15;
    /// <summary>
    /// Starting reach in metres copied into every rayLength00 slot; a slot drops to zero once its
    /// panel has been broken.
    /// </summary>
    public float rayLength = 0.50f;

    //Standalone for Debug
    public float collisionForce;
    /// <summary>
    /// Set by OnCollisionEnter and never cleared in this class.
    /// </summary>
    public bool dead;

    /// <summary>
    /// Taken from this GameObject in Start, replacing any Inspector value.
    /// </summary>
    public Rigidbody rb;

    /// <summary>
    /// Scales for in-air torque; airTorqueFunction multiplies them by the input axes, so zero turns
    /// that axis off.
    /// </summary>
    public float airTorqueHorizontal;
    public float airTorqueVertical;

    /// <summary>
    /// Every entry flagged front-left or front-right receives the matching Ackermann angle each
    /// frame; other entries keep their steerAngle.
    /// </summary>
    public amortisseur_01[] wheels;
    /// <summary>
    /// Recomputed each physics step by trunRadiusStifness; smaller values give sharper front-wheel
    /// angles.
    /// </summary>
    public float currentTurnRadius;
    /// <summary>
    /// FixedUpdate sums the three localPositions into the rigidbody's center of mass every step, so
    /// all three must be assigned.
    /// </summary>
    public Transform centerOfMass1;
    public Transform centerOfMass2;
    public Transform centerOfMass3;

    [Header("Inputs")]
    public float steerInput;
    /// <summary>
    /// Degrees, signed like steerInput: positive for a right turn, negative for a left turn, zero
    /// when centred.
    /// </summary>
    public float ackermannAngleLeft;
    public float ackermannAngleRight;

    [Header("Speed")]
    public float vitesseKmH;
    public float vitesseMS;
    /// <summary>
    /// A 0..1 factor that trunRadiusStifness derives from vitesseMS: 1 at rest, 0 at or above
    /// maxSpeedMS.
    /// </summary>
    public float pourcentageVitesseKmH;

    /// <summary>
    /// Both Text fields are looked up by object name in Start, overwriting any Inspector
    /// assignment.
    /// </summary>
    [Header("Text + images")]
    public Text displayVitesseKmh;
    public Text displayDeath;

    /// <summary>
    /// Each numbered pair links an intact panel with its debris object. DestroyElementNN destroys
    /// the panel and shows the debris, and pair NN is guarded by detector slot NN minus one.
    /// </summary>
    [Header("carosserie element01")]
    public GameObject carossElement01;
    public GameObject debritElement01;

    [Header("carosserie element02")]
    public GameObject carossElement02;
    public GameObject debritElement02;

    [Header("carosserie element03")]
    public GameObject carossElement03;
    public GameObject debritElement03;

    [Header("carosserie element04")]
    public GameObject carossElement04;
    public GameObject debritElement04;

    [Header("carosserie element05")]
    public GameObject carossElement05;
    public GameObject debritElement05;

    [Header("carosserie element06")]
    public GameObject carossElement06;
    public GameObject debritElement06;

    [Header("carosserie element07")]
    public GameObject carossElement07;
    public GameObject debritElement07;

    [Header("carosserie element08")]
    public GameObject carossElement08;
    public GameObject debritElement08;

    [Header("carosserie element09")]
    public GameObject carossElement09;
    public GameObject debritElement09;

    [Header("carosserie element10")]
    public GameObject carossElement10;
    public GameObject debritElement10;

    [Header("carosserie element11")]
    public GameObject carossElement11;
    public GameObject debritElement11;

    [Header("carosserie element12")]
    public GameObject carossElement12;
    public GameObject debritElement12;

    [Header("carosserie element13")]
    public GameObject carossElement13;
    public GameObject debritElement13;

    [Header("carosserie element14")]
    public GameObject carossElement14;
    public GameObject debritElement14;

    [Header("carosserie element15")]
    public GameObject carossElement15;
    public GameObject debritElement15;


    /// <summary>
    /// Filled by ArraysCreation; slot i holds the detector whose ray guards panel i+1.
    /// </summary>
    public GameObject[] arrayDetector;
    /// <summary>
    /// Rebuilt from the detectors' current positions and forward axes every physics step, because
    /// the detectors move with the car.
    /// </summary>
    public Ray[] ray00;
    public float[] rayLength00;
    /// <summary>
    /// Stays false until the coroutine has built the arrays; FixedUpdate skips every detector
    /// raycast until then.
    /// </summary>
    public bool arraysAreCreated;
    private Ray ray;
    /// <summary>
    /// Shared output slot for every detector raycast; only the hit or no-hit result is used.
    /// </summary>
    private RaycastHit hit;

    /// <summary>
    /// Found by tag in Start, and again in Update whenever the reference reads as null.
    /// </summary>
    public ParticleSystem particleSpeedEffect;

    /// <summary>
    /// True while this object's collider stays in a trigger tagged FKCameraSwitch; false after
    /// leaving one.
    /// </summary>
    [Header("Camera actvity")]
    public bool fkCameraSwitch;

    /// <summary>
    /// Update copies the groundTouch flags of amortisseur01 to 04 into the RR, RL, FR and FL
    /// booleans in that order, so all four must be assigned.
    /// </summary>
    public amortisseur_01 amortisseur01;

    [Header("Amortisseurs Touch The Ground")]
    public bool amortisseurRR_TouchGround;
    public amortisseur_01 amortisseur02;
    public bool amortisseurRL_TouchGround;
    public amortisseur_01 amortisseur03;
    public bool amortisseurFR_TouchGround;
    public amortisseur_01 amortisseur04;
    public bool amortisseurFL_TouchGround;

    /// <summary>
    /// Each trail emits only while its matching wheel reports ground contact.
    /// </summary>
    [Header("Trails")]
    public TrailRenderer trailRR;
    public TrailRenderer trailRL;
    public TrailRenderer trailFR;
    public TrailRenderer trailFL;

    private void Start()
    {
        Debug.Log("CarController_01 Start");
        // Scene objects named Kmh_text and death_text, and one tagged particleSpeedEffect, must
        // exist, because each lookup result is used at once.
        displayVitesseKmh = GameObject.Find("Kmh_text").GetComponent<Text>();

        displayDeath = GameObject.Find("death_text").GetComponent<Text>();
        displayDeath.text = "";

        dead = false;

        particleSpeedEffect = GameObject.FindWithTag("particleSpeedEffect").GetComponent<ParticleSystem>();
        // Stopped at once, so the effect only plays once Update sees more than 170 km/h.
        particleSpeedEffect.Stop();

        rb = GetComponent<Rigidbody>();


        fkCameraSwitch = false;

        // Detector arrays are built after a two-second delay rather than here; until then
        // FixedUpdate's detector block is skipped.
        StartCoroutine(WaitForArrays());

    }

    private void Update()
    {
        // Shows vitesseKmH as last written by FixedUpdate.
        DisplayText();

        // Ground flags are refreshed here, so FixedUpdate's airborne check uses the values from
        // the most recent Update call.
        amortisseurRR_TouchGround = amortisseur01.groundTouch;
        amortisseurRL_TouchGround = amortisseur02.groundTouch;
        amortisseurFR_TouchGround = amortisseur03.groundTouch;
        amortisseurFL_TouchGround = amortisseur04.groundTouch;

        // Axis value in -1..1; its sign picks the turn direction and its size scales both angles.
        steerInput = Input.GetAxis("Horizontal");

        // Example with wheelBase 2, rearTrack 1 and a turn radius of 2 (car at rest): a full right
        // turn gives the left wheel atan(2/2.5) ≈ 38.7° and the inner right wheel atan(2/1.5) ≈
        // 53.1°, so the inner wheel turns more sharply. At 40 m/s the radius is 21, giving about
        // 5.3° and 5.6°.
        if (steerInput > 0) // Right turn
        {
            ackermannAngleLeft = Mathf.Rad2Deg * Mathf.Atan(wheelBase / (currentTurnRadius + (rearTrack / 2))) * steerInput;
            ackermannAngleRight = Mathf.Rad2Deg * Mathf.Atan(wheelBase / (currentTurnRadius - (rearTrack / 2))) * steerInput;
        }
        else if (steerInput < 0) // Left turn
        {
            // In a left turn the inner wheel is the left one, so it gets the smaller radius;
            // multiplying by the negative input makes both angles negative.
            ackermannAngleLeft = Mathf.Rad2Deg * Mathf.Atan(wheelBase / (currentTurnRadius - (rearTrack / 2))) * steerInput;
            ackermannAngleRight = Mathf.Rad2Deg * Mathf.Atan(wheelBase / (currentTurnRadius + (rearTrack / 2))) * steerInput;
        }
        else // Straight ahead
        {
            ackermannAngleLeft = 0.0f;
            ackermannAngleRight = 0.0f;
        }

        // Angles are only handed over here; each wheel eases toward its steerAngle in its own
        // Update.
        foreach (amortisseur_01 wheel in wheels)
        {
            if (wheel.wheelFrontLeft)
                wheel.steerAngle = ackermannAngleLeft;
            if (wheel.wheelFrontRight)
                wheel.steerAngle = ackermannAngleRight;
        }


        // A destroyed Unity object compares equal to null, so the effect is looked up again by
        // tag, which again needs such an object in the scene.
        if (particleSpeedEffect == null) // check if player object still exists
        {
            particleSpeedEffect = GameObject.FindWithTag("particleSpeedEffect").GetComponent<ParticleSystem>();
        }

        // 170 km/h is about 47 m/s; the effect is started or stopped every frame from the rounded
        // speed.
        if (vitesseKmH > 170f)
        {
            particleSpeedEffect.Play();
        }

        else particleSpeedEffect.Stop();


        // Each wheel's skid trail follows that wheel's contact flag, so a wheel in the air leaves
        // no trail.
        if (amortisseurRR_TouchGround == false)
        {
            trailRR.emitting = false;
        }

        else trailRR.emitting = true;


        if (amortisseurRL_TouchGround == false)
        {
            trailRL.emitting = false;
        }

        else trailRL.emitting = true;



        if (amortisseurFR_TouchGround == false)
        {
            trailFR.emitting = false;
        }

        else trailFR.emitting = true;



        if (amortisseurFL_TouchGround == false)
        {
            trailFL.emitting = false;
        }

        else trailFL.emitting = true;




    }

    private void FixedUpdate()
    {

        // With all four wheels off the ground the input axes become air torque; with any wheel
        // touching, the whole Update routine is run again from this physics step.
        if (amortisseurRR_TouchGround == false && amortisseurRL_TouchGround == false && amortisseurFR_TouchGround == false && amortisseurFL_TouchGround == false)
        {
            airTorqueFunction();
        }

        else Update();

        // 3.6 converts m/s to km/h, e.g. 25 m/s gives 90 km/h; rounding means every speed
        // threshold compares whole-number values.
        vitesseKmH = rb.velocity.magnitude * 3.6f;//conversion de m/s a km/h
        vitesseKmH = Mathf.Round(vitesseKmH);

        // Read before the cap below, so on a step where the cap applies, vitesseMS and vitesseKmH
        // hold the uncapped speed.
        vitesseMS = rb.velocity.magnitude;

        // Rescales velocity to maxSpeedMS and keeps its direction; 80 m/s is 288 km/h.
        if (rb.velocity.magnitude > maxSpeedMS)
        {
            rb.velocity = rb.velocity.normalized * maxSpeedMS;
        }

        // Reassigned every step, so moving any of the three transforms at runtime shifts the
        // center of mass.
        rb.centerOfMass = centerOfMass1.localPosition + centerOfMass2.localPosition + centerOfMass3.localPosition;

        // Follows the speed update above so the turn radius uses this step's vitesseMS.
        trunRadiusStifness();

        // Skipped for the first two seconds, until WaitForArrays has built the arrays.
        if (arraysAreCreated == true)
        {
            
        
            // Every detector slot must hold an object, since the loop reads each slot's transform.
            for (int i = 0; i < ray00.Length; i++)
        {
                ray00[i] = new Ray(arrayDetector[i].transform.position, arrayDetector[i].transform.forward);
        }

            // Slot 0 guards panel 01, slot 1 panel 02, and so on up to slot 14 and panel 15; a hit
            // counts only above speedDepritLimit. A broken slot keeps a zero ray length
            // afterwards.
            if (Physics.Raycast(ray00[0], out hit, rayLength00[0]) && vitesseKmH > speedDepritLimit)
            {
                DestroyElement01();

            }

            if (Physics.Raycast(ray00[1], out hit, rayLength00[1]) && vitesseKmH > speedDepritLimit)
            {
                DestroyElement02();

            }

            if (Physics.Raycast(ray00[2], out hit, rayLength00[2]) && vitesseKmH > speedDepritLimit)
            {
                DestroyElement03();

            }

            if (Physics.Raycast(ray00[3], out hit, rayLength00[3]) && vitesseKmH > speedDepritLimit)
            {
                DestroyElement04();

            }

            if (Physics.Raycast(ray00[4], out hit, rayLength00[4]) && vitesseKmH > speedDepritLimit)
            {
                DestroyElement05();

            }

            if (Physics.Raycast(ray00[5], out hit, rayLength00[5]) && vitesseKmH > speedDepritLimit)
            {
                DestroyElement06();

            }

            if (Physics.Raycast(ray00[6], out hit, rayLength00[6]) && vitesseKmH > speedDepritLimit)
            {
                DestroyElement07();

            }

            if (Physics.Raycast(ray00[7], out hit, rayLength00[7]) && vitesseKmH > speedDepritLimit)
            {
                DestroyElement08();

            }

            if (Physics.Raycast(ray00[8], out hit, rayLength00[8]) && vitesseKmH > speedDepritLimit)
            {
                DestroyElement09();

            }

            if (Physics.Raycast(ray00[9], out hit, rayLength00[9]) && vitesseKmH > speedDepritLimit)
            {
                DestroyElement10();

            }

            if (Physics.Raycast(ray00[10], out hit, rayLength00[10]) && vitesseKmH > speedDepritLimit)
            {
                DestroyElement11();

            }

            if (Physics.Raycast(ray00[11], out hit, rayLength00[11]) && vitesseKmH > speedDepritLimit)
            {
                DestroyElement12();

            }

            if (Physics.Raycast(ray00[12], out hit, rayLength00[12]) && vitesseKmH > speedDepritLimit)
            {
                DestroyElement13();

            }

            if (Physics.Raycast(ray00[13], out hit, rayLength00[13]) && vitesseKmH > speedDepritLimit)
            {
                DestroyElement14();

            }

            if (Physics.Raycast(ray00[14], out hit, rayLength00[14]) && vitesseKmH > speedDepritLimit)
            {
                DestroyElement15();

            }



        }
    }


    //Active FreeLook's switch camera when the player is inside the trigger
    private void OnTriggerStay(Collider colliderStay)
    {
        // Other triggers leave the flag unchanged.
        if(colliderStay.gameObject.tag == "FKCameraSwitch")
        {
            fkCameraSwitch = true;
            Debug.Log(">>> Stay <<<");
        }
    }
    //Desactive FreeLook's switch camera when the player NOT FREAKING inside the trigger
    private void OnTriggerExit(Collider colliderExit)
    {
        // Leaving any trigger with this tag clears the flag, even if another such trigger still
        // holds the car, until that trigger's next stay call sets it again.
        if(colliderExit.gameObject.tag == "FKCameraSwitch")
        {
            fkCameraSwitch = false;
            Debug.Log(">>> Exit <<<");
        }
    }

    private void trunRadiusStifness()
    {
        // Example with maxSpeedMS 80: at rest the factor is 1 and the radius is minTurnRadius (2
        // m); at 40 m/s it is 0.5 and the radius 21 m; at 80 m/s or more it is 0 and the radius is
        // maxTurnRadius (40 m).
        pourcentageVitesseKmH = 1 - (vitesseMS / maxSpeedMS);

        // Speed is measured before the cap, so it can exceed maxSpeedMS; the clamp stops the
        // factor going negative.
        pourcentageVitesseKmH = Mathf.Clamp(pourcentageVitesseKmH, 0f, 1f);

        // Lerps from maxTurnRadius toward minTurnRadius, so a high factor (slow car) gives a tight
        // radius.
        currentTurnRadius = Mathf.Lerp(maxTurnRadius, minTurnRadius, pourcentageVitesseKmH);

    }

    private void DisplayText()
    {

        // Shows rounded km/h, e.g. "90 Kmh".
        displayVitesseKmh.text = vitesseKmH.ToString() + " " + "Kmh";
    }

    /// <summary>
    /// Impulse divided by the fixed timestep gives the average force over one physics step: an
    /// impulse of 2500 N·s with a 0.02 s step is 125000 N. Death needs that force above 100000 N
    /// and a last measured speed above 90 km/h.
    /// </summary>
    private void OnCollisionEnter(Collision collision)
    {
        //Calcul de la force d'impact
        collisionForce = collision.impulse.magnitude / Time.fixedDeltaTime;

        //Si la force d'impact depasse 100 000N alors le joueur eclate
        if (collisionForce > 100000 && vitesseKmH > 90f)
        {
            // Nothing here resets dead or clears the message; the text tells the player to press
            // R.
            dead = true;
            displayDeath.text = "Your are dead" + " Press R" + " " + "Force impact : " + collisionForce.ToString();
        }

    }

    private void airTorqueFunction()
    {
        // Reads the same axis names Update uses for steering and throttle, so steering input also
        // rotates the car in the air.
        float horizontalInput = Input.GetAxis("Horizontal");
        float verticalInput = Input.GetAxis("Vertical");

        // Horizontal input turns the car about its right axis and vertical input about its forward
        // axis; the torque is added on every airborne physics step.
        rb.AddTorque(transform.right * airTorqueHorizontal * horizontalInput);
        rb.AddTorque(transform.forward * airTorqueVertical * verticalInput);

        Debug.Log("airTorque !");
    }

    IEnumerator WaitForArrays()
    {
        Debug.Log("Waiting for arrays");
        // Waits two seconds of scaled game time before building the arrays.
        yield return new WaitForSeconds(2);

        ArraysCreation();

        Debug.Log("All arrays are filled, ready to use Physic.Raycast !");
    }



    private void ArraysCreation()
    {
        // Create a new array with specified size
        arrayDetector = new GameObject[arraySize];
        Debug.Log("Detector Array is created");


        // Assign the 15 detectors to the 15 slots in the array
        arrayDetector[0] = GameObject.FindGameObjectWithTag("detector01");
        // Slots are filled by tag, detector01 into slot 0 through detector15 into slot 14; if
        // several objects share a tag, whichever the lookup returns is used.
        arrayDetector[1] = GameObject.FindGameObjectWithTag("detector02");
        arrayDetector[2] = GameObject.FindGameObjectWithTag("detector03");
        arrayDetector[3] = GameObject.FindGameObjectWithTag("detector04");
        arrayDetector[4] = GameObject.FindGameObjectWithTag("detector05");
        arrayDetector[5] = GameObject.FindGameObjectWithTag("detector06");
        arrayDetector[6] = GameObject.FindGameObjectWithTag("detector07");
        arrayDetector[7] = GameObject.FindGameObjectWithTag("detector08");
        arrayDetector[8] = GameObject.FindGameObjectWithTag("detector09");
        arrayDetector[9] = GameObject.FindGameObjectWithTag("detector10");
        arrayDetector[10] = GameObject.FindGameObjectWithTag("detector11");
        arrayDetector[11] = GameObject.FindGameObjectWithTag("detector12");
        arrayDetector[12] = GameObject.FindGameObjectWithTag("detector13");
        arrayDetector[13] = GameObject.FindGameObjectWithTag("detector14");
        arrayDetector[14] = GameObject.FindGameObjectWithTag("detector15");
        Debug.Log("Detectors are assigned in Detector Array slots");

        // Ray entries start as default values; FixedUpdate fills them on its next step once the
        // flag below is set.
        ray00 = new Ray[arraySize];
        Debug.Log("ray00 array is created");

        rayLength00 = new float[arraySize];
        Debug.Log("rayLength00 array is created");

        for (int i = 0; i < rayLength00.Length; i++)
        {
            // Every slot starts at the shared rayLength, 0.5 m by default.
            rayLength00[i] = rayLength;
        }

        // From the next physics step on, FixedUpdate rebuilds and casts the detector rays.
        arraysAreCreated = true;

        Debug.Log("Rays Array is created");

    }

    /// <summary>
    /// Every DestroyElementNN follows this pattern: remove panel NN, reveal its debris for 15
    /// seconds, disable detector slot NN minus one and set its ray length to zero.
    /// </summary>
    private void DestroyElement01()
    {
        // Destroy takes effect at the end of the current frame.
        Destroy(carossElement01);
        debritElement01.SetActive(true);
        // Debris removes itself 15 seconds after it appears.
        Destroy(debritElement01, 15f);
        arrayDetector[0].SetActive(false);
        // Zeroing also shrinks this slot's gizmo line to a point.
        rayLength00[0] = 0.0f;
    }

    private void DestroyElement02()
    {
        Destroy(carossElement02);
        debritElement02.SetActive(true);
        Destroy(debritElement02, 15f);
        arrayDetector[1].SetActive(false);
        rayLength00[1] = 0.0f;
    }

    private void DestroyElement03()
    {
        Destroy(carossElement03);
        debritElement03.SetActive(true);
        Destroy(debritElement03, 15f);
        arrayDetector[2].SetActive(false);
        rayLength00[2] = 0.0f;
    }

    private void DestroyElement04()
    {
        Destroy(carossElement04);
        debritElement04.SetActive(true);
        Destroy(debritElement04, 15f);
        arrayDetector[3].SetActive(false);
        rayLength00[3] = 0.0f;
    }

    private void DestroyElement05()
    {
        Destroy(carossElement05);
        debritElement05.SetActive(true);
        Destroy(debritElement05, 15f);
        arrayDetector[4].SetActive(false);
        rayLength00[4] = 0.0f;
    }

    private void DestroyElement06()
    {
        Destroy(carossElement06);
        debritElement06.SetActive(true);
        Destroy(debritElement06, 15f);
        arrayDetector[5].SetActive(false);
        rayLength00[5] = 0.0f;
    }

    private void DestroyElement07()
    {
        Destroy(carossElement07);
        debritElement07.SetActive(true);
        Destroy(debritElement07, 15f);
        arrayDetector[6].SetActive(false);
        rayLength00[6] = 0.0f;
    }

    private void DestroyElement08()
    {
        Destroy(carossElement08);
        debritElement08.SetActive(true);
        Destroy(debritElement08, 15f);
        arrayDetector[7].SetActive(false);
        rayLength00[7] = 0.0f;
    }

    private void DestroyElement09()
    {
        Destroy(carossElement09);
        debritElement09.SetActive(true);
        Destroy(debritElement09, 15f);
        arrayDetector[8].SetActive(false);
        rayLength00[8] = 0.0f;
    }

    private void DestroyElement10()
    {
        Destroy(carossElement10);
        debritElement10.SetActive(true);
        Destroy(debritElement10, 15f);
        arrayDetector[9].SetActive(false);
        rayLength00[9] = 0.0f;
    }

    private void DestroyElement11()
    {
        Destroy(carossElement11);
        debritElement11.SetActive(true);
        Destroy(debritElement11, 15f);
        arrayDetector[10].SetActive(false);
        rayLength00[10] = 0.0f;
    }

    private void DestroyElement12()
    {
        Destroy(carossElement12);
        debritElement12.SetActive(true);
        Destroy(debritElement12, 15f);
        arrayDetector[11].SetActive(false);
        rayLength00[11] = 0.0f;
    }

    private void DestroyElement13()
    {
        Destroy(carossElement13);
        debritElement13.SetActive(true);
        Destroy(debritElement13, 15f);
        arrayDetector[12].SetActive(false);
        rayLength00[12] = 0.0f;
    }

    private void DestroyElement14()
    {
        Destroy(carossElement14);
        debritElement14.SetActive(true);
        Destroy(debritElement14, 15f);
        arrayDetector[13].SetActive(false);
        rayLength00[13] = 0.0f;
    }

    private void DestroyElement15()
    {
        Destroy(carossElement15);
        debritElement15.SetActive(true);
        Destroy(debritElement15, 15f);
        arrayDetector[14].SetActive(false);
        rayLength00[14] = 0.0f;
    }

    private void OnDrawGizmos()
    {
        foreach (GameObject detector in arrayDetector)
        {
            // Each pass of the loop draws all fifteen detector rays in red, with lengths from
            // rayLength00.
            Debug.DrawLine(arrayDetector[0].transform.position, arrayDetector[0].transform.position + arrayDetector[0].transform.forward * rayLength00[0], Color.red);
            Debug.DrawLine(arrayDetector[1].transform.position, arrayDetector[1].transform.position + arrayDetector[1].transform.forward * rayLength00[1], Color.red);
            Debug.DrawLine(arrayDetector[2].transform.position, arrayDetector[2].transform.position + arrayDetector[2].transform.forward * rayLength00[2], Color.red);
            Debug.DrawLine(arrayDetector[3].transform.position, arrayDetector[3].transform.position + arrayDetector[3].transform.forward * rayLength00[3], Color.red);
            Debug.DrawLine(arrayDetector[4].transform.position, arrayDetector[4].transform.position + arrayDetector[4].transform.forward * rayLength00[4], Color.red);
            Debug.DrawLine(arrayDetector[5].transform.position, arrayDetector[5].transform.position + arrayDetector[5].transform.forward * rayLength00[5], Color.red);
            Debug.DrawLine(arrayDetector[6].transform.position, arrayDetector[6].transform.position + arrayDetector[6].transform.forward * rayLength00[6], Color.red);
            Debug.DrawLine(arrayDetector[7].transform.position, arrayDetector[7].transform.position + arrayDetector[7].transform.forward * rayLength00[7], Color.red);
            Debug.DrawLine(arrayDetector[8].transform.position, arrayDetector[8].transform.position + arrayDetector[8].transform.forward * rayLength00[8], Color.red);
            Debug.DrawLine(arrayDetector[9].transform.position, arrayDetector[9].transform.position + arrayDetector[9].transform.forward * rayLength00[9], Color.red);
            Debug.DrawLine(arrayDetector[10].transform.position, arrayDetector[10].transform.position + arrayDetector[10].transform.forward * rayLength00[10], Color.red);
            Debug.DrawLine(arrayDetector[11].transform.position, arrayDetector[11].transform.position + arrayDetector[11].transform.forward * rayLength00[11], Color.red);
            Debug.DrawLine(arrayDetector[12].transform.position, arrayDetector[12].transform.position + arrayDetector[12].transform.forward * rayLength00[12], Color.red);
            Debug.DrawLine(arrayDetector[13].transform.position, arrayDetector[13].transform.position + arrayDetector[13].transform.forward * rayLength00[13], Color.red);
            Debug.DrawLine(arrayDetector[14].transform.position, arrayDetector[14].transform.position + arrayDetector[14].transform.forward * rayLength00[14], Color.red);


        }
    }



}
