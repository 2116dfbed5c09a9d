/*
 * Builds each scene in code. Make creates a named, tagged object, optionally under a parent, and
 * Box gives it a collider; the scripts' public fields are then set directly. Car wires cameras,
 * the camera switch, a spawn point and a delivery station to two templates, car and trailer, which
 * Car01 and Chariot build and Engine.Prefab takes out of the running scene. A second Car01 call
 * then places the car that plays. Wheel and Detector fill the car controller's per-corner and
 * per-panel fields, Detector partly by field name, while Lab, Physics and Thruster lay out
 * separate experiment objects over a ground box.
 */
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The scenes, built in code the way the Unity scenes hold them: each object with its scripts and
/// the public fields set as the Inspector would.
/// </summary>
public static class Scenes
{
    /// <summary>
    /// The game: the car drives along its local -X on a long road, through the FK camera zone
    /// toward a wall about 150 m ahead.
    /// </summary>
    public static void Car()
    {
        // A box 1 thick centred at y -0.5 puts the ground's top face at y 0; the other scenes use
        // the same layout.
        Box(Make("Ground", null, new Vector3(0, -0.5f, 0)), Vector3.zero, new Vector3(1000, 1, 1000));
        // The wall spans x -150.5 to -149.5 and y 0 to 10, across the car's path along -X.
        Box(Make("Wall", null, new Vector3(-150, 5, 0)), Vector3.zero, new Vector3(1, 10, 60));
        // The FKCameraSwitch volume covers x -45 to -35; as a trigger it reports what enters it
        // rather than blocking the car.
        Box(Make("FKCameraSwitch", null, new Vector3(-40, 2, 0), "FKCameraSwitch"), Vector3.zero, new Vector3(10, 4, 60)).isTrigger = true;
        // No field here points at Kmh_text or death_text, so their names are their only link.
        Make("Kmh_text", null, Vector3.zero).AddComponent<Text>();
        Make("death_text", null, Vector3.zero).AddComponent<Text>();
        GameObject effect = Make("ParticleSpeedEffect", null, Vector3.zero, "particleSpeedEffect");
        effect.AddComponent<ParticleSystem>();
        ParticleSmoothFollow follow = effect.AddComponent<ParticleSmoothFollow>();
        follow.smoothSpeedPosition = 20;
        follow.smoothSpeedRotation = 20;

        // Camera_TPS is the one camera this scene never disables. At (6, 3, 0) it sits behind a
        // car driving toward -X, and offsetRotation Euler(0, -90, 0) turns forward +Z into -X.
        GameObject tps = Make("Camera_TPS", null, new Vector3(6, 3, 0), "cameraTps");
        Camera tpsCamera = tps.AddComponent<Camera>();
        AudioListener tpsAudio = tps.AddComponent<AudioListener>();
        CameraTpsBehaviour tpsBehaviour = tps.AddComponent<CameraTpsBehaviour>();
        tpsBehaviour.smoothSpeedPosition = 20;
        tpsBehaviour.offsetRotation = Quaternion.Euler(0, -90, 0);
        tps.AddComponent<FindSomething>();
        // Camera_helico starts at the same point as its offset, with camera and listener both
        // disabled.
        GameObject helico = Make("Camera_helico", null, new Vector3(0, 20, 10), "cameraHelico");
        Camera helicoCamera = helico.AddComponent<Camera>();
        helicoCamera.enabled = false;
        AudioListener helicoAudio = helico.AddComponent<AudioListener>();
        helicoAudio.enabled = false;
        CameraHelicoBehaviour helicoBehaviour = helico.AddComponent<CameraHelicoBehaviour>();
        helicoBehaviour.smoothSpeed = 2;
        helicoBehaviour.offset = new Vector3(0, 20, 10);
        // Only slots 01 and 04 are assigned here; the Camera_FPS and Camera_patin cameras are
        // built inside each car, tagged cameraFPS and cameraPatin.
        CameraSwitchSystem cameraSwitch = Make("CameraSwitchSystem", null, Vector3.zero).AddComponent<CameraSwitchSystem>();
        cameraSwitch.nbCameraMax = 4;
        cameraSwitch.camera01 = tpsCamera;
        cameraSwitch.audioCamera01 = tpsAudio;
        cameraSwitch.camera04 = helicoCamera;
        cameraSwitch.audioCamera04 = helicoAudio;

        // Car and trailer are built as ordinary objects and then handed to Engine.Prefab, which
        // removes them and all their children from the scene list, so they stay as templates and
        // their scripts do not run.
        GameObject carPrefab = Car01();
        Engine.Prefab(carPrefab);
        GameObject chariotPrefab = Chariot();
        Engine.Prefab(chariotPrefab);
        Make("MasterSystem", null, Vector3.zero).AddComponent<masterSystem>().bobPrefab = carPrefab;
        // The spawn point at (0, 2, 0) serves as its own respawn target.
        GameObject spawn = Make("SpawnPoint", null, new Vector3(0, 2, 0));
        spawn.AddComponent<RespawnCamera>();
        RespawnBob respawn = spawn.AddComponent<RespawnBob>();
        respawn.bobPrefab = carPrefab;
        respawn.respawnTarget = spawn.transform;
        GameObject station = Make("DeliveryStation", null, new Vector3(6, 0, 8));
        DeliveryStationReception reception = station.AddComponent<DeliveryStationReception>();
        reception.myPrefab = chariotPrefab;
        // With the station at (6, 0, 8) and no rotation, the target lies 1 m above it, at world
        // (6, 1, 8).
        reception.target = Make("DeliveryTarget", station.transform, new Vector3(0, 1, 0)).transform;
        // This second build stays in the scene because it is never passed to Prefab, so it is the
        // car that plays. Both copies carry the tag bob.
        Car01();
    }

    /// <summary>
    /// The car "bob": a body on four raycast wheels (rear at +X, front at -X, right side at +Z),
    /// with its centre of mass at road height so that driving does not pitch it.
    /// </summary>
    static GameObject Car01()
    {
        GameObject car = Make("car01_OK", null, Vector3.zero, "bob");
        car.AddComponent<Rigidbody>().mass = 100;
        // The body collider spans x -1.3 to 1.3, y 0.35 to 1.05 and z -0.7 to 0.7; the detectors
        // are placed on these faces.
        Box(car, new Vector3(0, 0.7f, 0), new Vector3(2.6f, 0.7f, 1.4f));
        CarController_01 controller = car.AddComponent<CarController_01>();
        controller.rayLength = 2;
        controller.airTorqueHorizontal = 100;
        controller.airTorqueVertical = 100;
        // The wheels are built in the order RR, RL, FR, FL, which fills amortisseur01 to 04 and
        // the wheels array; the trail fields below pick each wheel's TrailRenderer by that same
        // order.
        controller.amortisseur01 = Wheel(car, "RR", 1, 0.5f);
        controller.amortisseur02 = Wheel(car, "RL", 1, -0.5f);
        controller.amortisseur03 = Wheel(car, "FR", -1, 0.5f);
        controller.amortisseur04 = Wheel(car, "FL", -1, -0.5f);
        controller.wheels = new[] { controller.amortisseur01, controller.amortisseur02, controller.amortisseur03, controller.amortisseur04 };
        controller.trailRR = controller.amortisseur01.GetComponent<TrailRenderer>();
        controller.trailRL = controller.amortisseur02.GetComponent<TrailRenderer>();
        controller.trailFR = controller.amortisseur03.GetComponent<TrailRenderer>();
        controller.trailFL = controller.amortisseur04.GetComponent<TrailRenderer>();
        controller.centerOfMass1 = Make("centerOfMass1", car.transform, new Vector3(0, 0.1f, 0)).transform;
        controller.centerOfMass2 = Make("centerOfMass2", car.transform, Vector3.zero).transform;
        controller.centerOfMass3 = Make("centerOfMass3", car.transform, Vector3.zero).transform;
        // Detectors are numbered 1 to 15, and the number alone decides their face.
        for (int i = 0; i < 15; i++)
        {
            Detector(car, controller, i + 1);
        }
        // camera_target sits 5 m behind and 2.5 m up; the look-at and particle targets sit 2 m
        // ahead of the body, 1 m up.
        Make("camera_target", car.transform, new Vector3(5, 2.5f, 0), "camera_target");
        Make("camera_lookAtTarget", car.transform, new Vector3(-2, 1, 0), "camera_lookAtTarget");
        Make("particleTarget", car.transform, new Vector3(-2, 1, 0), "particleTarget");
        // Camera_FPS sits inside the cabin at 1.2 up; Camera_patin sits just past the front face
        // at x -1.4, 0.3 up.
        CarCamera(car, "Camera_FPS", "cameraFPS", new Vector3(0, 1.2f, 0));
        CarCamera(car, "Camera_patin", "cameraPatin", new Vector3(-1.4f, 0.3f, 0));
        return car;
    }

    static amortisseur_01 Wheel(GameObject car, string corner, float x, float z)
    {
        // A wheel object tagged amortisseur plus its corner code sits at (x, 0.5, z); e.g. FR
        // gives amortisseurFR at (-1, 0.5, 0.5).
        GameObject wheel = Make("wheel" + corner, car.transform, new Vector3(x, 0.5f, z), "amortisseur" + corner);
        amortisseur_01 suspension = wheel.AddComponent<amortisseur_01>();
        suspension.damperStiffness = 200;
        suspension.acceleration = 250;
        suspension.freinage = 400;
        // Exactly one of the four corner flags is true; e.g. "FR" sets only wheelFrontRight.
        suspension.wheelFrontLeft = corner == "FL";
        suspension.wheelFrontRight = corner == "FR";
        suspension.wheelRearLeft = corner == "RL";
        suspension.wheelRearRight = corner == "RR";
        // The target is 0.5 below the wheel, which puts it at car-local (x, 0, z), at road height.
        suspension.target = Make("target", wheel.transform, new Vector3(0, -0.5f, 0)).transform;
        wheel.AddComponent<TrailRenderer>();
        // The visual wheel is a sibling on the car, not a child of the wheel, 0.1 lower;
        // VisualSterring is given the wheel's transform.
        Make("visualWheel" + corner, car.transform, new Vector3(x, 0.4f, z)).AddComponent<VisualSterring>().amortisseur = wheel.transform;
        // The arm's z is scaled by 0.4, so FR at z 0.5 gets its arm at z 0.2, nearer the
        // centreline. The arm aims at the same target as the wheel script.
        DesignAmortiLookAt arm = Make("arm" + corner, car.transform, new Vector3(x, 0.6f, z * 0.4f)).AddComponent<DesignAmortiLookAt>();
        arm.lookAtTarget = suspension.target;
        arm.bob = car.transform;
        return suspension;
    }

    /// <summary>
    /// Detectors 1-5 face the front (-X), 6-9 the left side, 10-13 the right side and 14-15 the
    /// back, each on the body's face with its panel and its hidden debris.
    /// </summary>
    static void Detector(GameObject car, CarController_01 controller, int number)
    {
        // Front default for detectors 1 to 5: z = 0.3n - 0.9 gives -0.6, -0.3, 0, 0.3 and 0.6 on
        // the x -1.3 face.
        Vector3 position = new Vector3(-1.3f, 0.8f, 0.3f * number - 0.9f);
        Vector3 direction = Vector3.left;
        // This test comes before number > 5, which 14 and 15 would also pass.
        if (number > 13)
        {
            // Back face: z = 0.8n - 11.6 gives -0.4 for 14 and 0.4 for 15, at x 1.3, facing +X.
            position = new Vector3(1.3f, 0.8f, 0.8f * number - 11.6f);
            direction = Vector3.right;
        }
        else if (number > 5)
        {
            // Detectors 6 to 9 go at z -0.7 facing -Z, and 10 to 13 at z 0.7 facing +Z. x = 0.6((n
            // - 6) % 4) - 0.9 runs -0.9, -0.3, 0.3, 0.9 within each group; e.g. 10 gives 4 % 4 =
            // 0, so x is -0.9.
            float side = number > 9 ? 0.7f : -0.7f;
            position = new Vector3(0.6f * ((number - 6) % 4) - 0.9f, 0.8f, side);
            direction = new Vector3(0, 0, side);
        }
        // A two-digit suffix, so 7 becomes detector07, used as both name and tag.
        string tag = "detector" + number.ToString("00");
        GameObject detector = Make(tag, car.transform, position, tag);
        // LookRotation turns the detector's forward +Z to point out of its face.
        detector.transform.localRotation = Quaternion.LookRotation(direction);
        GameObject panel = Make("carossElement" + number.ToString("00"), car.transform, position);
        GameObject debris = Make("debritElement" + number.ToString("00"), car.transform, position);
        debris.SetActive(false);
        // GetField only finds public fields named exactly carossElementNN and debritElementNN on
        // CarController_01. A missing field makes GetField return null and SetValue throw.
        typeof(CarController_01).GetField(panel.name).SetValue(controller, panel);
        typeof(CarController_01).GetField(debris.name).SetValue(controller, debris);
    }

    static void CarCamera(GameObject car, string name, string tag, Vector3 position)
    {
        GameObject view = Make(name, car.transform, position, tag);
        // The camera looks along -X, the car's forward; both camera and listener start disabled.
        view.transform.localRotation = Quaternion.LookRotation(Vector3.left);
        view.AddComponent<Camera>().enabled = false;
        view.AddComponent<AudioListener>().enabled = false;
    }

    /// <summary>
    /// The trailer: a small box on four wheels that k joins behind the car.
    /// </summary>
    static GameObject Chariot()
    {
        GameObject chariot = Make("chariot", null, Vector3.zero, "chariot");
        chariot.AddComponent<Rigidbody>().mass = 20;
        // The trailer body collider spans y -0.05 to 0.25 around its origin.
        Box(chariot, new Vector3(0, 0.1f, 0), new Vector3(0.8f, 0.3f, 0.8f));
        chariot.AddComponent<ConfJointTest>();
        ChariotFollow follow = chariot.AddComponent<ChariotFollow>();
        follow.centerOfMass1 = Make("centerOfMass1", chariot.transform, new Vector3(0, -0.1f, 0)).transform;
        follow.centerOfMass2 = Make("centerOfMass2", chariot.transform, new Vector3(0.1f, 0, 0)).transform;
        follow.centerOfMass3 = Make("centerOfMass3", chariot.transform, Vector3.zero).transform;
        for (int i = 0; i < 4; i++)
        {
            // Wheels 0 and 1 sit at x -0.3 and 2 and 3 at x 0.3, with even wheels at z -0.35 and
            // odd wheels at z 0.35. Each gets a target 0.4 below it.
            GameObject wheel = Make("wheel" + i, chariot.transform, new Vector3(i < 2 ? -0.3f : 0.3f, 0, i % 2 == 0 ? -0.35f : 0.35f));
            wheel.AddComponent<amortisseurRemorque>().target = Make("target", wheel.transform, new Vector3(0, -0.4f, 0)).transform;
        }
        return chariot;
    }

    /// <summary>
    /// The experiment scripts that move transforms only, side by side over one ground.
    /// </summary>
    public static void Lab()
    {
        // The ground is centred at x 50 and 160 long, so it spans x -30 to 130 and z -30 to 30,
        // under every exhibit from x 0 to 90.
        Box(Make("Ground", null, new Vector3(50, -0.5f, 0)), Vector3.zero, new Vector3(160, 1, 60));
        Raycast_01 raycast01 = Make("Raycast_01", null, new Vector3(0, 1, -10)).AddComponent<Raycast_01>();
        raycast01.speed = 2;
        // origin equals the object's start point; target lies 10 m along +X.
        raycast01.origin = new Vector3(0, 1, -10);
        raycast01.target = new Vector3(10, 1, -10);
        // The ceiling spans x -2 to 5 and y 3.75 to 4.25 in lane z -10, over the first half of the
        // 0-to-10 path.
        Box(Make("Ceiling", null, new Vector3(1.5f, 4, -10)), Vector3.zero, new Vector3(7, 0.5f, 2));
        Raycast_02 raycast02 = Make("Raycast_02", null, new Vector3(28, 1.5f, 0)).AddComponent<Raycast_02>();
        raycast02.speed = 5;
        raycast02.speedNormal = 10;
        raycast02.objectToPlace = Make("ObjectToPlace", null, Vector3.zero).transform;
        GameObject slope = Make("Slope", null, new Vector3(25, -0.5f, 0));
        // A -15° turn about Z lowers the +X end, so the slope's top rises toward -X.
        slope.transform.rotation = Quaternion.Euler(0, 0, -15);
        Box(slope, Vector3.zero, new Vector3(6, 1, 4));
        Make("Raycast_03", null, new Vector3(40, 3, 0)).AddComponent<Raycast_03>();
        GameObject toWorld = Make("transformLocalToWorld_01", null, new Vector3(5, 0, 0));
        // Scale 2 doubles local distances when they are converted from this transform to world
        // space.
        toWorld.transform.localScale = new Vector3(2, 2, 2);
        toWorld.AddComponent<transformLocalToWorld_01>().destination = new Vector3(0, 0, 1);
        Make("amortisseur_04", null, new Vector3(50, 1, 0)).AddComponent<amortisseur_04>().SpeedtimeToBreakSpring = 1;
        GameObject mask = Make("MaskObject", null, new Vector3(60, 0.5f, 0));
        mask.AddComponent<MeshRenderer>();
        mask.AddComponent<MaskObject>();
        GameObject cube = Make("Rotation_01", null, new Vector3(70, 1, 0));
        Rotation_01 rotation = cube.AddComponent<Rotation_01>();
        rotation.mySpeedRotation = 90;
        rotation.mySpeedPosition = 0.1f;
        // This camera is 10 m off in -Z and 2 m above the Rotation_01 cube it looks at.
        GameObject lookAt = Make("CameraLookAt", null, new Vector3(70, 3, -10));
        lookAt.AddComponent<Camera>();
        lookAt.AddComponent<CameraLookAt>().lookAtTarget = cube.transform;
        Make("RotationSmooth_01", null, new Vector3(80, 1, 0)).AddComponent<RotationSmooth_01>();
        GameObject ray = Make("rayTest", null, new Vector3(90, 1, 0));
        // A 90° turn about X points the object's forward +Z straight down, to -Y.
        ray.transform.rotation = Quaternion.Euler(90, 0, 0);
        ray.AddComponent<rayTest>();
        InputManager input = Make("InputManager", null, Vector3.zero).AddComponent<InputManager>();
        input.leftButton = Make("LeftButton", null, Vector3.zero).AddComponent<TouchButton>();
        input.rightButton = Make("RightButton", null, Vector3.zero).AddComponent<TouchButton>();
    }

    /// <summary>
    /// The experiment scripts that push rigidbodies, each body in its own lane (z) over the
    /// ground. The stand-in stops a body that touches the ground, so the two driven bodies have
    /// no gravity and glide just above it.
    /// </summary>
    public static void Physics()
    {
        Box(Make("Ground", null, new Vector3(0, -0.5f, 0)), Vector3.zero, new Vector3(1000, 1, 1000));
        GameObject hover = Make("Raycast_04", null, new Vector3(0, 1, 0));
        hover.AddComponent<Rigidbody>().mass = 10;
        // The collider spans y 0.8 to 1.2, so the body starts 0.8 above the ground; four
        // Raycast_04 children sit at (±0.8, 0, ±0.8).
        Box(hover, Vector3.zero, new Vector3(2, 0.4f, 2));
        for (int i = 0; i < 4; i++)
        {
            Vector3 corner = new Vector3(i < 2 ? -0.8f : 0.8f, 0, i % 2 == 0 ? -0.8f : 0.8f);
            Make("Raycast_04_" + (i + 1), hover.transform, corner).AddComponent<Raycast_04>().damper = 20;
        }
        GameObject mover = Make("RbMovement", null, new Vector3(0, 0.5f, 10));
        Rigidbody moverBody = mover.AddComponent<Rigidbody>();
        moverBody.mass = 100;
        moverBody.useGravity = false;
        // Centred at y 0.5 with height 0.9, the box's bottom is at 0.05, just above the ground; it
        // runs in lane z 10.
        Box(mover, Vector3.zero, new Vector3(2, 0.9f, 1));
        mover.AddComponent<RbMovement>();
        GameObject mover02 = Make("RbMovement_02", null, new Vector3(0, 0.5f, 20));
        Rigidbody mover02Body = mover02.AddComponent<Rigidbody>();
        mover02Body.mass = 10;
        mover02Body.useGravity = false;
        Box(mover02, Vector3.zero, new Vector3(2, 0.9f, 1));
        RbMovement_02 movement02 = mover02.AddComponent<RbMovement_02>();
        // The pivot point is 1 m toward +X and 0.3 up on the body in lane z 20.
        movement02.pivotPoint = Make("pivotPoint", mover02.transform, new Vector3(1, 0.3f, 0)).transform;
        movement02.pivotPointDistance = 2;
        movement02.centerOfMass1 = Make("centerOfMass1", mover02.transform, new Vector3(0, -0.3f, 0)).transform;
        movement02.centerOfMass2 = Make("centerOfMass2", mover02.transform, new Vector3(0.2f, 0, 0)).transform;
        movement02.centerOfMass3 = Make("centerOfMass3", mover02.transform, new Vector3(0, 0, 0.1f)).transform;
        GameObject hopper = Make("amortisseur_02", null, new Vector3(0, 1, 30));
        hopper.AddComponent<Rigidbody>();
        // The collider's bottom is at 0.75, while amortisseur_03's collider bottom below is at
        // 0.6; neither body turns gravity off.
        Box(hopper, Vector3.zero, new Vector3(1, 0.5f, 1));
        hopper.AddComponent<amortisseur_02>();
        GameObject sleeper = Make("amortisseur_03", null, new Vector3(0, 1, 40));
        sleeper.AddComponent<Rigidbody>();
        Box(sleeper, Vector3.zero, new Vector3(1, 0.8f, 1));
        sleeper.AddComponent<amortisseur_03>();
        GameObject sled = Make("ThrusterScript2", null, new Vector3(0, 0.25f, 50));
        sled.AddComponent<Rigidbody>();
        // Centred at 0.25 with height 0.5, the sled rests on the ground; its thrusters sit at
        // (±0.8, 0, ±0.4).
        Box(sled, Vector3.zero, new Vector3(2, 0.5f, 1));
        ThrusterScript2 thruster2 = sled.AddComponent<ThrusterScript2>();
        thruster2.thrustLength = 1;
        thruster2.thrusters = new Transform[4];
        for (int i = 0; i < 4; i++)
        {
            Vector3 corner = new Vector3(i < 2 ? -0.8f : 0.8f, 0, i % 2 == 0 ? -0.4f : 0.4f);
            thruster2.thrusters[i] = Make("thruster" + (i + 1), sled.transform, corner).transform;
        }
    }

    /// <summary>
    /// ThrusterScript1 alone on a body 2.5 m over the ground: it sets the scene's gravity.
    /// </summary>
    public static void Thruster()
    {
        Box(Make("Ground", null, new Vector3(0, -0.5f, 0)), Vector3.zero, new Vector3(1000, 1, 1000));
        GameObject body = Make("ThrusterScript1", null, new Vector3(0, 2.5f, 0));
        body.AddComponent<Rigidbody>().mass = 10;
        // The collider's bottom is 2.3 above the ground. The thrusters at (±0.9, 0, ±0.9) start
        // 2.5 m up, beyond thrusterDistance 1.5.
        Box(body, Vector3.zero, new Vector3(2, 0.4f, 2));
        ThrusterScript1 thruster = body.AddComponent<ThrusterScript1>();
        thruster.thrusterStrength = 200;
        thruster.thrusterDistance = 1.5f;
        thruster.thrusters = new Transform[4];
        for (int i = 0; i < 4; i++)
        {
            Vector3 corner = new Vector3(i < 2 ? -0.9f : 0.9f, 0, i % 2 == 0 ? -0.9f : 0.9f);
            thruster.thrusters[i] = Make("thruster" + (i + 1), body.transform, corner).transform;
        }
    }

    /// <summary>
    /// Every object here is made through Make; the tag defaults to Untagged.
    /// </summary>
    static GameObject Make(string name, Transform parent, Vector3 localPosition, string tag = "Untagged")
    {
        GameObject go = new GameObject(name);
        go.tag = tag;
        // The parent is set before localPosition so the position counts from the parent; with a
        // null parent it is a world position.
        go.transform.parent = parent;
        go.transform.localPosition = localPosition;
        return go;
    }

    /// <summary>
    /// Returns the collider so a caller can set isTrigger, as the FKCameraSwitch line does; center
    /// is local to the object.
    /// </summary>
    static BoxCollider Box(GameObject go, Vector3 center, Vector3 size)
    {
        BoxCollider box = go.AddComponent<BoxCollider>();
        box.center = center;
        box.size = size;
        return box;
    }
}
