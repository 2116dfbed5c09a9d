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
        Box(Make("Ground", null, new Vector3(0, -0.5f, 0)), Vector3.zero, new Vector3(1000, 1, 1000));
        Box(Make("Wall", null, new Vector3(-150, 5, 0)), Vector3.zero, new Vector3(1, 10, 60));
        Box(Make("FKCameraSwitch", null, new Vector3(-40, 2, 0), "FKCameraSwitch"), Vector3.zero, new Vector3(10, 4, 60)).isTrigger = true;
        Make("Kmh_text", null, Vector3.zero).AddComponent<Text>();
        Make("death_text", null, Vector3.zero).AddComponent<Text>();
        GameObject effect = Make("ParticleSpeedEffect", null, Vector3.zero, "particleSpeedEffect");
        effect.AddComponent<ParticleSystem>();
        ParticleSmoothFollow follow = effect.AddComponent<ParticleSmoothFollow>();
        follow.smoothSpeedPosition = 20;
        follow.smoothSpeedRotation = 20;

        GameObject tps = Make("Camera_TPS", null, new Vector3(6, 3, 0), "cameraTps");
        Camera tpsCamera = tps.AddComponent<Camera>();
        AudioListener tpsAudio = tps.AddComponent<AudioListener>();
        CameraTpsBehaviour tpsBehaviour = tps.AddComponent<CameraTpsBehaviour>();
        tpsBehaviour.smoothSpeedPosition = 20;
        tpsBehaviour.offsetRotation = Quaternion.identity;
        tps.AddComponent<FindSomething>();
        GameObject helico = Make("Camera_helico", null, new Vector3(0, 20, 10), "cameraHelico");
        Camera helicoCamera = helico.AddComponent<Camera>();
        helicoCamera.enabled = false;
        AudioListener helicoAudio = helico.AddComponent<AudioListener>();
        helicoAudio.enabled = false;
        CameraHelicoBehaviour helicoBehaviour = helico.AddComponent<CameraHelicoBehaviour>();
        helicoBehaviour.smoothSpeed = 2;
        helicoBehaviour.offset = new Vector3(0, 20, 10);
        CameraSwitchSystem cameraSwitch = Make("CameraSwitchSystem", null, Vector3.zero).AddComponent<CameraSwitchSystem>();
        cameraSwitch.nbCameraMax = 4;
        cameraSwitch.camera01 = tpsCamera;
        cameraSwitch.audioCamera01 = tpsAudio;
        cameraSwitch.camera04 = helicoCamera;
        cameraSwitch.audioCamera04 = helicoAudio;

        GameObject carPrefab = Car01();
        Engine.Prefab(carPrefab);
        GameObject chariotPrefab = Chariot();
        Engine.Prefab(chariotPrefab);
        Make("MasterSystem", null, Vector3.zero).AddComponent<masterSystem>().bobPrefab = carPrefab;
        GameObject spawn = Make("SpawnPoint", null, new Vector3(0, 2, 0));
        spawn.AddComponent<RespawnCamera>();
        RespawnBob respawn = spawn.AddComponent<RespawnBob>();
        respawn.bobPrefab = carPrefab;
        respawn.respawnTarget = spawn.transform;
        GameObject station = Make("DeliveryStation", null, new Vector3(6, 0, 8));
        DeliveryStationReception reception = station.AddComponent<DeliveryStationReception>();
        reception.myPrefab = chariotPrefab;
        reception.target = Make("DeliveryTarget", station.transform, new Vector3(0, 1, 0)).transform;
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
        Box(car, new Vector3(0, 0.8f, 0), new Vector3(2.6f, 0.5f, 1.4f));
        CarController_01 controller = car.AddComponent<CarController_01>();
        controller.rayLength = 2;
        controller.airTorqueHorizontal = 100;
        controller.airTorqueVertical = 100;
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
        for (int i = 0; i < 15; i++)
        {
            Detector(car, controller, i + 1);
        }
        Make("camera_target", car.transform, new Vector3(5, 2.5f, 0), "camera_target");
        Make("camera_lookAtTarget", car.transform, new Vector3(-2, 1, 0), "camera_lookAtTarget");
        Make("particleTarget", car.transform, new Vector3(-2, 1, 0), "particleTarget");
        CarCamera(car, "Camera_FPS", "cameraFPS", new Vector3(0, 1.2f, 0));
        CarCamera(car, "Camera_patin", "cameraPatin", new Vector3(-1.4f, 0.3f, 0));
        return car;
    }

    static amortisseur_01 Wheel(GameObject car, string corner, float x, float z)
    {
        GameObject wheel = Make("wheel" + corner, car.transform, new Vector3(x, 0.5f, z), "amortisseur" + corner);
        amortisseur_01 suspension = wheel.AddComponent<amortisseur_01>();
        suspension.damperStiffness = 200;
        suspension.acceleration = 250;
        suspension.freinage = 400;
        suspension.wheelFrontLeft = corner == "FL";
        suspension.wheelFrontRight = corner == "FR";
        suspension.wheelRearLeft = corner == "RL";
        suspension.wheelRearRight = corner == "RR";
        suspension.target = Make("target", wheel.transform, new Vector3(0, -0.5f, 0)).transform;
        wheel.AddComponent<TrailRenderer>();
        Make("visualWheel" + corner, car.transform, new Vector3(x, 0.4f, z)).AddComponent<VisualSterring>().amortisseur = wheel.transform;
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
        Vector3 position = new Vector3(-1.3f, 0.8f, 0.3f * number - 0.9f);
        Vector3 direction = Vector3.left;
        if (number > 13)
        {
            position = new Vector3(1.3f, 0.8f, 0.8f * number - 11.6f);
            direction = Vector3.right;
        }
        else if (number > 5)
        {
            float side = number > 9 ? 0.7f : -0.7f;
            position = new Vector3(0.6f * ((number - 6) % 4) - 0.9f, 0.8f, side);
            direction = new Vector3(0, 0, side);
        }
        string tag = "detector" + number.ToString("00");
        GameObject detector = Make(tag, car.transform, position, tag);
        detector.transform.localRotation = Quaternion.LookRotation(direction);
        GameObject panel = Make("carossElement" + number.ToString("00"), car.transform, position);
        GameObject debris = Make("debritElement" + number.ToString("00"), car.transform, position);
        debris.SetActive(false);
        typeof(CarController_01).GetField(panel.name).SetValue(controller, panel);
        typeof(CarController_01).GetField(debris.name).SetValue(controller, debris);
    }

    static void CarCamera(GameObject car, string name, string tag, Vector3 position)
    {
        GameObject view = Make(name, car.transform, position, tag);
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
        Box(chariot, new Vector3(0, 0.1f, 0), new Vector3(0.8f, 0.3f, 0.8f));
        chariot.AddComponent<ConfJointTest>();
        ChariotFollow follow = chariot.AddComponent<ChariotFollow>();
        follow.centerOfMass1 = Make("centerOfMass1", chariot.transform, new Vector3(0, -0.1f, 0)).transform;
        follow.centerOfMass2 = Make("centerOfMass2", chariot.transform, new Vector3(0.1f, 0, 0)).transform;
        follow.centerOfMass3 = Make("centerOfMass3", chariot.transform, Vector3.zero).transform;
        for (int i = 0; i < 4; i++)
        {
            GameObject wheel = Make("wheel" + i, chariot.transform, new Vector3(i < 2 ? -0.3f : 0.3f, 0, i % 2 == 0 ? -0.35f : 0.35f));
            wheel.AddComponent<amortisseurRemorque>().target = Make("target", wheel.transform, new Vector3(0, -0.4f, 0)).transform;
        }
        return chariot;
    }

    static GameObject Make(string name, Transform parent, Vector3 localPosition, string tag = "Untagged")
    {
        GameObject go = new GameObject(name);
        go.tag = tag;
        go.transform.parent = parent;
        go.transform.localPosition = localPosition;
        return go;
    }

    static BoxCollider Box(GameObject go, Vector3 center, Vector3 size)
    {
        BoxCollider box = go.AddComponent<BoxCollider>();
        box.center = center;
        box.size = size;
        return box;
    }
}
