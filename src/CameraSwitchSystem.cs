/*
 * Cycles through four camera and audio listener pairs each time the switch camera input action
 * fires, leaving one pair enabled. Awake subscribes the handler, and OnEnable and OnDisable turn
 * the controls on and off. Update re-finds the FPS and Patin cameras by tag when they are lost.
 * The speed particle effect is stopped at start and again when the fourth camera is chosen.
 */
using UnityEngine;
using UnityEngine.InputSystem;

public class CameraSwitchSystem : MonoBehaviour
{

    private PlayerControls controls;
    //Set Debug CameraSwitch
    public float nbCameraMax;
    public float activeCamera;

    public Camera camera01;
    public AudioListener audioCamera01;

    public Camera camera02;
    public AudioListener audioCamera02;

    public Camera camera03;
    public AudioListener audioCamera03;

    public Camera camera04;
    public AudioListener audioCamera04;

    public ParticleSystem particleSpeedEffect;

    private void Awake()
    {

        controls = new PlayerControls();
        // The lambda ignores the callback context; each performed event advances to the next
        // camera.
        controls.Gameplay.switchCamera.performed += ctx => myCameraSwitch();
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

        // Sets the index without enabling or disabling any camera, so the pairs keep their scene
        // states until the first switch.
        activeCamera = 1;

        //Stop FX
        particleSpeedEffect = GameObject.FindWithTag("particleSpeedEffect").GetComponent<ParticleSystem>();

        particleSpeedEffect.Stop();

    }

    // Update is called once per frame
    void Update()
    {

        //TargetLost
        if (camera02 == null || camera03 == null || Input.GetKeyDown("r"))
        {
            //Camera FPS
            camera02 = GameObject.FindGameObjectWithTag("cameraFPS").GetComponent<Camera>();
            // The listener is taken from the same tagged object as its camera, so pair 2 stays
            // matched; pressing R forces both lookups to run again.
            audioCamera02 = GameObject.FindGameObjectWithTag("cameraFPS").GetComponent<AudioListener>();

            //Camera Patin
            camera03 = GameObject.FindGameObjectWithTag("cameraPatin").GetComponent<Camera>();
            audioCamera03 = GameObject.FindGameObjectWithTag("cameraPatin").GetComponent<AudioListener>();
        }

    }

    void myCameraSwitch()
    {

        //Stop FX
        if (particleSpeedEffect == null)
        {
            // Looked up again here because the Stop call in the fourth branch needs a live
            // reference.
            particleSpeedEffect = GameObject.FindWithTag("particleSpeedEffect").GetComponent<ParticleSystem>();
        }

        // Example with nbCameraMax 4: 1 becomes 2, then 3, then 4, then 5 wraps back to 1; only
        // the values 1 to 4 have a branch below.
        activeCamera += 1;

        if (activeCamera > nbCameraMax)
        {

            activeCamera = 1;

        }

        //Camera01
        if (activeCamera == 1)
        {

            // Each branch sets all eight components, so whichever pair was active before is
            // switched off whatever the previous index was.
            camera01.enabled = true;
            audioCamera01.enabled = true;

            camera02.enabled = false;
            audioCamera02.enabled = false;

            camera03.enabled = false;
            audioCamera03.enabled = false;

            camera04.enabled = false;
            audioCamera04.enabled = false;

        }

        //Camera02
        if (activeCamera == 2)
        {

            camera01.enabled = false;
            audioCamera01.enabled = false;

            camera02.enabled = true;
            audioCamera02.enabled = true;

            camera03.enabled = false;
            audioCamera03.enabled = false;

            camera04.enabled = false;
            audioCamera04.enabled = false;


        }

        //Camera03
        if (activeCamera == 3)
        {

            camera01.enabled = false;
            audioCamera01.enabled = false;

            camera02.enabled = false;
            audioCamera02.enabled = false;

            camera03.enabled = true;
            audioCamera03.enabled = true;

            camera04.enabled = false;
            audioCamera04.enabled = false;


        }

        //Camera04
        if (activeCamera == 4)
        {

            camera01.enabled = false;
            audioCamera01.enabled = false;

            camera02.enabled = false;
            audioCamera02.enabled = false;

            camera03.enabled = false;
            audioCamera03.enabled = false;

            // Only this branch stops the particle effect; the other branches leave it in its
            // current play state.
            camera04.enabled = true;
            audioCamera04.enabled = true;

            //Stop FX
            particleSpeedEffect.Stop();
        }




    }



}
