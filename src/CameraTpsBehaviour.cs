/*
 * Third-person follow camera driven by the car's state. Update copies the four suspension ground
 * flags and the car controller's fkCameraSwitch flag into public booleans. FixedUpdate reads those
 * booleans to choose between a world or a target-local position offset, and between aiming at a
 * look-at point or copying the car's rotation. Missing references are re-found by tag, and gizmos
 * show the desired position and aim point.
 */
using UnityEngine;

public class CameraTpsBehaviour : MonoBehaviour
{
    [Header("Set Targets")]
    public Transform lookAtTarget;
    public Transform target;
    public Transform carTransform;

    /// <summary>
    /// Suspension components for rear right, rear left, front right and front left, in that order,
    /// matching the tags used in Start and Update.
    /// </summary>
    private amortisseur_01 amortisseur01;

    [Header("Amortisseurs Touch The Ground")]
    public bool amortisseurRR_TouchGround;

    private amortisseur_01 amortisseur02;
    public bool amortisseurRL_TouchGround;

    private amortisseur_01 amortisseur03;
    public bool amortisseurFR_TouchGround;

    private amortisseur_01 amortisseur04;
    public bool amortisseurFL_TouchGround;

    private CarController_01 CarController01;

    [Header("OnTriggerStay FKCameraSwitch")]
    public bool autoFKCameraSwitch;

    //Offset Global variable
    // Rotation
    [Header("Switch Forward Kinematic to Inverse Kinematic Look At")]
    public bool activeLookAt;
    public float smoothSpeedRotation = 6;
    public Quaternion offsetRotation;
    public float laSmoothSpeedRotation = 4;
    public float timerSpeed = 10;
    // Position
    [Header("Switch Local Position to World Position Target")]
    public bool activeWorldPosition;
    public float smoothSpeedPosition = 5;
    public Vector3 offsetLocalPosition;
    public Vector3 offsetWorldPosition;
       
    /// <summary>
    /// desiredPosition and lTargetDir are fields so that OnDrawGizmos can draw the last values
    /// FixedUpdate computed.
    /// </summary>
    Vector3 desiredPosition;
    Quaternion desiredRotation;
    Vector3 lTargetDir;

    public FindSomething bobIsHere;
    public bool isHere;

    // Start is called before the first frame update
    void Start()
    {
        //Amortisseur
        amortisseur01 = GameObject.FindWithTag("amortisseurRR").GetComponent<amortisseur_01>();
        amortisseur02 = GameObject.FindWithTag("amortisseurRL").GetComponent<amortisseur_01>();
        amortisseur03 = GameObject.FindWithTag("amortisseurFR").GetComponent<amortisseur_01>();
        amortisseur04 = GameObject.FindWithTag("amortisseurFL").GetComponent<amortisseur_01>();

        //Active LookAt
        activeLookAt = true;
        activeWorldPosition = false;

        // Found by object name here, but by the bob tag in Update once this reference is lost.
        CarController01 = GameObject.Find("car01_OK").GetComponent<CarController_01>();


        bobIsHere = GameObject.Find("Camera_TPS").GetComponent<FindSomething>();

    }

    // Update is called once per frame
    void Update()
    {
        // Mirrors the FindSomething flag for inspection; nothing else in this class reads isHere.
        isHere = bobIsHere.bobIsHere;
        // If any one of the four references is gone, all four are looked up again together.
        if (amortisseur01 == null || amortisseur02 == null || amortisseur03 == null || amortisseur04 == null)
        {
            amortisseur01 = GameObject.FindWithTag("amortisseurRR").GetComponent<amortisseur_01>();
            amortisseur02 = GameObject.FindWithTag("amortisseurRL").GetComponent<amortisseur_01>();
            amortisseur03 = GameObject.FindWithTag("amortisseurFR").GetComponent<amortisseur_01>();
            amortisseur04 = GameObject.FindWithTag("amortisseurFL").GetComponent<amortisseur_01>();
        }
        //ground amortisseur
        amortisseurRR_TouchGround = amortisseur01.groundTouch;
        amortisseurRL_TouchGround = amortisseur02.groundTouch;
        amortisseurFR_TouchGround = amortisseur03.groundTouch;
        amortisseurFL_TouchGround = amortisseur04.groundTouch;
        //Active WorldPosition
        if (amortisseurRR_TouchGround == false && amortisseurRL_TouchGround == false && amortisseurFR_TouchGround == false
            && amortisseurFL_TouchGround == false)
        {
            // The world offset is used only while all four wheels are off the ground, so during
            // that time the offset no longer turns with the car.
            activeWorldPosition = true;

        }
        else
        {
            activeWorldPosition = false;
        }

        // The car is found again by its tag after it is destroyed and respawned.
        if (CarController01 == null)
        {
            CarController01 = GameObject.FindWithTag("bob").GetComponent<CarController_01>();
        }
        //OnTriggerStay FKCameraSwitch
        autoFKCameraSwitch = CarController01.fkCameraSwitch;

        // When the car reports fkCameraSwitch, look-at mode is dropped and FixedUpdate copies the
        // car's rotation instead.
        if (autoFKCameraSwitch == true)
        {
            activeLookAt = false;

        }
        else
        {
            activeLookAt = true;
        }

    }

    void FixedUpdate()
    {

        //Check Target
        if (lookAtTarget == null)
        {
            lookAtTarget = GameObject.FindGameObjectWithTag("camera_lookAtTarget").GetComponent<Transform>();
        }
        if (target == null)
        {
            target = GameObject.FindGameObjectWithTag("camera_target").GetComponent<Transform>();
        }
        if (carTransform == null)
        {
            carTransform = GameObject.FindGameObjectWithTag("bob").GetComponent<Transform>();
        }

        //Camera Position
        if (activeWorldPosition == true)
        {

            desiredPosition = target.position + offsetWorldPosition;

        }
        else
        {
            // TransformPoint applies the target's position, rotation and scale, so the offset
            // stays fixed relative to the target as it turns.
            desiredPosition = target.TransformPoint(offsetLocalPosition);
        }


        // With smoothSpeedPosition 5 and a 0.02 s fixed step, t is 0.1, closing a tenth of the gap
        // each step.
        Vector3 smothPosition = Vector3.Lerp(transform.localPosition, desiredPosition, smoothSpeedPosition * Time.deltaTime);
        transform.localPosition = smothPosition;

        //Camera Rotation
        if (activeLookAt == true)
        {
            //TimerSpeed for laSmoothSpeedRotation
            laSmoothSpeedRotation += Time.deltaTime * timerSpeed;
            // Example with timerSpeed 10 and a 0.02 s step: the speed rises 0.2 per step, reaching
            // the cap of 20 from 4 in 80 steps.
            laSmoothSpeedRotation = Mathf.Clamp(laSmoothSpeedRotation, 4, 20);
            //LookAt
            lTargetDir = lookAtTarget.position - transform.position;

            // A larger laSmoothSpeedRotation gives a larger lerp factor, so aiming tightens the
            // longer look-at mode stays on.
            transform.rotation = Quaternion.Lerp(transform.localRotation, Quaternion.LookRotation(lTargetDir), laSmoothSpeedRotation * Time.deltaTime);

            
        }
        else
        {

            // Resetting to the minimum means each return to look-at mode starts with slow, soft
            // aiming again.
            laSmoothSpeedRotation = 4;


            // offsetRotation is applied after the car's rotation, so it acts as a tilt in the
            // car's own frame.
            desiredRotation = carTransform.rotation * offsetRotation;

            Quaternion smothRotation = Quaternion.Lerp(transform.localRotation, desiredRotation, smoothSpeedRotation * Time.deltaTime);
            transform.rotation = smothRotation;
        }



    }

    void OnDrawGizmos()
    {
        //Desired position
        Gizmos.color = Color.cyan;
        Gizmos.DrawSphere(desiredPosition, 0.1f);

        //Look At Position
        Gizmos.color = Color.yellow;
        // lTargetDir is a direction from the camera, so the sphere is drawn that far from it.
        Gizmos.DrawSphere(transform.position + lTargetDir, 0.1f);

    }

}
