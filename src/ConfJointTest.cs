using UnityEngine;

/// <summary>
/// Trailer: space detaches it and destroys it after 10 seconds; k snaps it onto the car and joins
/// them.
/// </summary>
public class ConfJointTest : MonoBehaviour
{
	public bool attached;
	public GameObject car;
	public Rigidbody followThatObject;
	public ConfigurableJoint configurableJoint;
	Vector3 targetConnectedAnchor;

	void Start ()
	{
		attached =  false;
		targetConnectedAnchor = new Vector3(1.4f,0.9f,0);
	}

	// Update is called once per frame
	void Update ()
	{
		if (car == null)
		{
			// This repeats every frame while no car is set.
			car = GameObject.FindWithTag("bob");
			if (car != null)
				followThatObject = car.GetComponent<Rigidbody>();
			if (followThatObject == null)
			{
				Debug.LogError("'followThatObject' is not set!");
			}
		}
	
		if(Input.GetKey("space"))
		{
			attached = false;
		}

		if(Input.GetKey("k"))
		{
			attached = true;
		}

		// With both keys held, k is read last, so the attach branch wins.
		if (!attached && Input.GetKey("space"))
		{
			Destroy(configurableJoint);
			// GetKey is true every held frame, so this schedules again each frame. CancelInvoke
			// below clears every pending call.
			Invoke("DestroyMe", 10);
			configurableJoint = null;
			
		}
		if (attached && Input.GetKey("k"))
		{
			createJoint();
			confJoint();
			CancelInvoke("DestroyMe");
		}
	}

	public void FixedUpdate() 
	{
	}

	void DestroyMe()
    {
        Destroy(gameObject);
    }
	
	void createJoint()
	{
		// The joint is added after the snap, so it takes the car's pose as its starting
		// orientation for the angular limits.
		transform.position = followThatObject.transform.position;
		transform.rotation = followThatObject.transform.rotation;
		if (gameObject.GetComponent<ConfigurableJoint>() == null)
			gameObject.AddComponent(typeof(ConfigurableJoint));
	}

	void confJoint()
	{
		configurableJoint = gameObject.GetComponent<ConfigurableJoint>();

		configurableJoint.connectedBody = followThatObject;
		// Set the anchor to be center of the object.
		configurableJoint.anchor = Vector3.zero;
		
		// Manually set the anchor on the target object, this is the point on this object we want to follow.
		configurableJoint.autoConfigureConnectedAnchor = false;
		// Offset in the car's local space: 1.4 along X and 0.9 up.
		configurableJoint.connectedAnchor = targetConnectedAnchor;

		// Lock motion on all axes.
		configurableJoint.xMotion = ConfigurableJointMotion.Locked;
		configurableJoint.yMotion = ConfigurableJointMotion.Locked;
		configurableJoint.zMotion = ConfigurableJointMotion.Locked;

		// Limit rotation on X and Y, lock it on Z.
		configurableJoint.angularXMotion = ConfigurableJointMotion.Limited;
		configurableJoint.angularYMotion = ConfigurableJointMotion.Limited;
		configurableJoint.angularZMotion = ConfigurableJointMotion.Locked;

		float anguleX = 5f;
		float anguleY = 20f;
		float ressort = 500f;
		float amortissement = 80f;


		SoftJointLimit SJLimit;
		SJLimit = new SoftJointLimit();
		SoftJointLimitSpring slSpring = configurableJoint.angularYZLimitSpring;
		JointDrive jointDrive;
		jointDrive = new JointDrive();

		SJLimit.limit = anguleX;
		configurableJoint.highAngularXLimit = SJLimit;
		// X rotation is limited to ±5 degrees. angularYLimit applies ±20 degrees on Y.
		SJLimit.limit = -anguleX;
		configurableJoint.lowAngularXLimit = SJLimit;

		SJLimit.limit = anguleY;
		configurableJoint.angularYLimit = SJLimit;

		// And add a spring so it slowly bounces back to the start.
		slSpring.spring = ressort;
		configurableJoint.angularYZLimitSpring = slSpring;
		// slSpring is a struct copy, so each change only applies once it is assigned back.
		slSpring.damper = amortissement;
		configurableJoint.angularYZLimitSpring = slSpring;

		// Set the model to slow back down as it turns.
		configurableJoint.rotationDriveMode = RotationDriveMode.XYAndZ;
		jointDrive.positionSpring = 1000f;
		jointDrive.positionDamper = 80f;
		// Caps the drive force at 3.4, however far the angle strays.
		jointDrive.maximumForce = 3.4f;
		configurableJoint.angularXDrive = jointDrive;

		// Don't allow the model to spin in on itself.
		configurableJoint.projectionMode = JointProjectionMode.PositionAndRotation;
		configurableJoint.enableCollision = true;
	}
}
