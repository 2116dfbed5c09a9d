/*
 * Xunit tests that drive the car scene frame by frame, holding named keys through Engine.Frame and
 * then reading the car controller, wheels, cameras, particle effect, texts and trailer. Each test
 * first calls Start, which resets the engine, builds the scene and lets five frames pass, so
 * nothing carries over from the test before. Bob, Car and Chariot search the scene again on every
 * access: after a respawn they give the new objects. References kept from before a respawn or
 * destruction compare equal to null instead. Until bounds a wait by frames, and Part reads
 * numbered fields by reflection.
 */
using System;
using System.IO;
using System.Text.RegularExpressions;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

// The car scene's jobs and the FK camera switch, through Scenes.Car() and
// Engine.Frame as the example program joins the scripts. The car drives along its local -X toward
// the wall at x = -150; the FK zone spans x -45..-35.
public class CarTests
{
    /// <summary>
    /// Every frame holds the same keys; with no keys the frames run with nothing pressed.
    /// </summary>
    static void Run(int frames, params string[] keys)
    {
        for (int i = 0; i < frames; i++)
        {
            Engine.Frame(keys);
        }
    }

    // Runs frames with these keys until done() holds (checked before each frame); false if it never does.
    static bool Until(Func<bool> done, int max, params string[] keys)
    {
        // The condition is checked before each frame and once more after the loop. A condition
        // that is already true returns at once with no frame run, and max caps the number of
        // frames, not the number of checks.
        for (int i = 0; i < max && !done(); i++)
        {
            Engine.Frame(keys);
        }
        return done();
    }

    // A new car scene; the prefab's car is in place and awake after five frames.
    static void Start()
    {
        Engine.Reset();
        Scenes.Car();
        Run(5);
    }

    static GameObject Bob => GameObject.FindWithTag("bob");
    static CarController_01 Car => Bob.GetComponent<CarController_01>();
    /// <summary>
    /// Tries the exact object name first and falls back to the tag only when the name finds
    /// nothing; if both find nothing, the GetComponent call throws NullReferenceException.
    /// </summary>
    static T Get<T>(string nameOrTag) => (GameObject.Find(nameOrTag) ?? GameObject.FindWithTag(nameOrTag)).GetComponent<T>();
    static GameObject Chariot => GameObject.FindWithTag("chariot");

    // Atan2 of cross and dot keeps small angles exact, where Acos of a float dot stops near 0.03 degrees.
    static float Angle(Vector3 a, Vector3 b) =>
        (float)(Math.Atan2(Vector3.Cross(a, b).magnitude, Vector3.Dot(a, b)) * 180 / Math.PI);

    /// <summary>
    /// Pads the number to two digits, so ("carossElement", 5) reads the public field
    /// carossElement05; a field name that does not exist makes GetField return null and the
    /// GetValue call throw.
    /// </summary>
    static GameObject Part(CarController_01 car, string field, int number) =>
        (GameObject)typeof(CarController_01).GetField(field + number.ToString("00")).GetValue(car);

    [Fact]
    public void ProgramStartsTheCarSceneAndAnswersAMistakeInOneLine()
    {
        // Console streams are process-wide, so both are saved here and restored in finally even
        // when Main throws.
        TextWriter stdout = Console.Out;
        TextReader stdin = Console.In;
        var output = new StringWriter();
        int carExit, unknownExit;
        try
        {
            Console.SetOut(output);
            // Only three of these commands print: "show bob", the two failed lookups and the mass
            // query. "run 5" and the "#" line print nothing. The prefab instance is named
            // car01_OK(Clone), so the exact name car01_OK misses.
            Console.SetIn(new StringReader("run 5\nshow bob\nshow car01_OK\nshow nosuch\n# comment\nshow bob Rigidbody.mass\n"));
            carExit = Program.Main(new[] { "car" });
            // The second run gets empty input, so it cannot read commands left over from the first
            // run; an unknown scene name must return 1.
            Console.SetIn(new StringReader(""));
            unknownExit = Program.Main(new[] { "nosuch" });
        }
        finally
        {
            Console.SetOut(stdout);
            Console.SetIn(stdin);
        }
        // Removing empty entries and trimming means blank lines and a trailing '\r' do not count
        // toward the five lines.
        string[] lines = output.ToString().Split('\n', StringSplitOptions.RemoveEmptyEntries | StringSplitOptions.TrimEntries);
        Assert.Equal(0, carExit);
        Assert.Equal(1, unknownExit);
        Assert.Equal(5, lines.Length);
        // The three captured coordinates are parsed below; each must lie in -1..1, so the car
        // starts near the origin.
        Match start = Regex.Match(lines[0], @"^car01_OK\(Clone\) position \((\S+), (\S+), (\S+)\)");
        Assert.True(start.Success, lines[0]);
        for (int i = 1; i <= 3; i++)
        {
            Assert.InRange(float.Parse(start.Groups[i].Value), -1f, 1f);
        }
        Assert.Equal("No object named or tagged car01_OK", lines[1]);
        Assert.Equal("No object named or tagged nosuch", lines[2]);
        Assert.Equal("car01_OK(Clone) Rigidbody.mass = 100", lines[3]);
        // The last line comes from the unknown-scene run and must mention the car scene.
        Assert.Contains("car", lines[4]);
    }

    [Fact]
    public void XDrivesTheCarDownTheRoadWithWheelsDownAndCSlowsIt()
    {
        Start();
        CarController_01 car = Car;
        // The cap is checked on every frame of the acceleration, not only at the end.
        for (int i = 0; i < 230; i++)
        {
            Engine.Frame("x");
            Assert.True(car.vitesseMS <= car.maxSpeedMS);
        }
        Match kmh = Regex.Match(Get<Text>("Kmh_text").text, @"^(\d+) Kmh$");
        Assert.True(kmh.Success && int.Parse(kmh.Groups[1].Value) > 130);
        // After 230 frames the car is still short of the wall at -150, and z near 0 shows it drove
        // straight along -X.
        Assert.InRange(Bob.transform.position.x, -140f, -50f);
        Assert.InRange(Bob.transform.position.z, -1f, 1f);
        Assert.True(car.amortisseurRR_TouchGround && car.amortisseurRL_TouchGround && car.amortisseurFR_TouchGround && car.amortisseurFL_TouchGround);
        Assert.All(new[] { car.trailRR, car.trailRL, car.trailFR, car.trailFL }, trail => Assert.True(trail.emitting));
        float speed = car.vitesseMS;
        // Ten frames of braking must take off more than 2 m/s.
        Run(10, "c");
        Assert.True(car.vitesseMS < speed - 2);
    }

    [Fact]
    public void HandbrakeStopsTheCarAndReleaseMakesTheBodyDynamicAgain()
    {
        Start();
        Run(100, "x");
        Rigidbody rb = Bob.GetComponent<Rigidbody>();
        Assert.True(rb.velocity.magnitude > 10);
        // A single frame with b pressed, even with throttle still held, zeroes the velocity and
        // makes the body kinematic.
        Engine.Frame("x", "b");
        Assert.Equal(0f, rb.velocity.magnitude);
        Assert.True(rb.isKinematic);
        Vector3 stopped = Bob.transform.position;
        Run(20, "x", "b");
        // While b is held the position stays exactly the same, even with x held too.
        Assert.Equal(stopped, Bob.transform.position);
        // The first frame without b makes the body dynamic again, and 20 more frames of throttle
        // move it more than 0.5 further along -X.
        Engine.Frame("x");
        Assert.False(rb.isKinematic);
        Run(20, "x");
        Assert.True(Bob.transform.position.x < stopped.x - 0.5f);
    }

    [Fact]
    public void SteeringRightTurnsTheFrontWheelsAndTheCar()
    {
        Start();
        Run(50, "x");
        CarController_01 car = Car;
        amortisseur_01 fr = car.amortisseur03, fl = car.amortisseur04;
        Engine.Frame("x", "right");
        // On a right turn the right front wheel is the inner one, so it gets the larger angle;
        // both angles are positive.
        Assert.True(fr.steerAngle > fl.steerAngle && fl.steerAngle > 0);
        float eased = fr.transform.localRotation.eulerAngles.y;
        // After one frame the mesh's local yaw has eased only part way toward steerAngle: at least
        // 0.1 and at most half of it.
        Assert.InRange(eased, 0.1f, fr.steerAngle / 2);
        Run(30, "x", "right");
        // After 30 more frames the yaw has kept growing and sits within 2 degrees of steerAngle.
        Assert.InRange(fr.transform.localRotation.eulerAngles.y, eased, fr.steerAngle + 2);
        Assert.InRange(fr.steerAngle - fr.transform.localRotation.eulerAngles.y, -2f, 2f);
        Assert.InRange(Bob.transform.rotation.eulerAngles.y, 3f, 90f);
        foreach (string corner in new[] { "RR", "RL", "FR", "FL" })
        {
            Transform wheel = Get<Transform>("wheel" + corner), visual = Get<Transform>("visualWheel" + corner), arm = Get<Transform>("arm" + corner);
            // Each visual wheel shares its wheel's forward and up within 0.01 degrees, and each
            // arm points at its amortisseur's target within 0.5 degrees.
            Assert.True(Angle(wheel.forward, visual.forward) < 0.01f && Angle(wheel.up, visual.up) < 0.01f);
            Assert.True(Angle(arm.forward, wheel.GetComponent<amortisseur_01>().target.position - arm.position) < 0.5f);
        }
    }

    [Fact]
    public void SpeedEffectPlaysOnlyAbove170AndFollowsTheCar()
    {
        Start();
        ParticleSystem effect = Get<ParticleSystem>("particleSpeedEffect");
        CarController_01 car = Car;
        // After 150 frames the car is still under 170 km/h, so the effect must be stopped.
        Run(150, "x");
        Assert.False(effect.isPlaying);
        Assert.True(Until(() => car.vitesseKmH > 170, 150, "x"));
        // The effect is checked one frame after the speed passes 170, not on the same frame.
        Engine.Frame("x");
        Assert.True(effect.isPlaying);
        Transform target = Get<Transform>("particleTarget");
        // While playing, the effect sits within 3 units of particleTarget and faces its direction
        // within 1 degree.
        Assert.True(Vector3.Distance(effect.transform.position, target.position) < 3);
        Assert.True(Angle(effect.transform.forward, target.forward) < 1);
        // Braking must bring the speed under 170 within 10 frames, and one frame later the effect
        // stops.
        Assert.True(Until(() => car.vitesseKmH < 170, 10, "c"));
        Engine.Frame("c");
        Assert.False(effect.isPlaying);
    }

    [Fact]
    public void FastWallCrashBreaksTheFacingPanelsAndKills()
    {
        Start();
        CarController_01 car = Car;
        // The crash is detected by panel 01 being destroyed; the car must still be above 130 km/h
        // on that frame.
        Assert.True(Until(() => car.carossElement01 == null, 400, "x"));
        Assert.True(car.vitesseKmH > 130);
        Run(5, "x");
        // Five frames later the car rests against the wall at x = -150, between -149 and -147.
        Assert.InRange(Bob.transform.position.x, -149f, -147f);
        // Numbers 1..5 are the facing panels, and each one's state is checked against 6..15. For
        // example, n = 3 needs carossElement03 destroyed, debritElement03 active, arrayDetector[2]
        // inactive and rayLength00[2] = 0. Number 8 needs the opposite of each. Arrays are indexed
        // from 0, hence n - 1.
        for (int n = 1; n <= 15; n++)
        {
            bool front = n <= 5;
            Assert.Equal(front, Part(car, "carossElement", n) == null);
            Assert.Equal(front, Part(car, "debritElement", n).activeSelf);
            Assert.Equal(!front, car.arrayDetector[n - 1].activeSelf);
            Assert.Equal(front ? 0 : car.rayLength, car.rayLength00[n - 1]);
        }
        Assert.True(car.dead);
        // The death text reports the impact force, and it must exceed 100000.
        Match text = Regex.Match(Get<Text>("death_text").text, @"^Your are dead Press R Force impact : (\d+(\.\d+)?)$");
        Assert.True(text.Success && float.Parse(text.Groups[1].Value) > 100000);
        // Debris 01 still exists after 735 more frames. Within 20 frames after that, debris 01 and
        // 05 are destroyed, while debris 06, which the crash never activated, stays.
        Run(735, "x");
        Assert.True(car.debritElement01 != null);
        Run(20, "x");
        Assert.True(car.debritElement01 == null && car.debritElement05 == null && car.debritElement06 != null);
    }

    [Fact]
    public void FkZoneSetsTheCarFlagAndReachesCameraTps_AlsoAfterRespawn()
    {
        Start();
        CameraTpsBehaviour camera = Get<CameraTpsBehaviour>("Camera_TPS");
        GameObject first = Bob;
        // The second pass runs after the R respawn at the end of the first, so the zone must also
        // work for the new car.
        for (int pass = 0; pass < 2; pass++)
        {
            Assert.False(Car.fkCameraSwitch);
            Assert.True(Until(() => Car.fkCameraSwitch, 500, "x"));
            // When the flag first sets, the car is inside the -45..-35 zone, allowing 2 units of
            // slack on each side.
            Assert.InRange(Bob.transform.position.x, -47f, -33f);
            Assert.True(camera.autoFKCameraSwitch);
            Assert.False(camera.activeLookAt);
            // Once the car is past -47 it has left the zone, and the car flag and both camera
            // settings revert.
            Assert.True(Until(() => Bob.transform.position.x < -47, 100, "x"));
            Assert.False(Car.fkCameraSwitch);
            Assert.False(camera.autoFKCameraSwitch);
            Assert.True(camera.activeLookAt);
            Engine.Frame("r");
            // Five frames after R give the new car time to take its place before the next pass.
            Run(5);
        }
        // The first car was destroyed by the respawn, so the kept reference now equals null.
        Assert.True(first == null);
    }

    [Fact]
    public void TPutsTheCarAndCamerasAtTheSpawnAndLeftTurnsItInTheAir()
    {
        Start();
        Run(100, "x");
        Engine.Frame("t");
        Vector3 spawn = GameObject.Find("SpawnPoint").transform.position;
        Rigidbody rb = Bob.GetComponent<Rigidbody>();
        // T moves the car and both cameras to the SpawnPoint within 0.01 and zeroes the car's
        // velocity.
        Assert.True(Vector3.Distance(spawn, Bob.transform.position) < 0.01f);
        Assert.Equal(0f, rb.velocity.magnitude);
        Assert.True(Vector3.Distance(spawn, GameObject.Find("Camera_TPS").transform.position) < 0.01f);
        Assert.True(Vector3.Distance(spawn, GameObject.Find("Camera_helico").transform.position) < 0.01f);
        Engine.Frame();
        CarController_01 car = Car;
        // The spawn is in the air: one frame later no wheel touches the ground, and the TPS camera
        // has switched to activeWorldPosition.
        Assert.False(car.amortisseurRR_TouchGround || car.amortisseurRL_TouchGround || car.amortisseurFR_TouchGround || car.amortisseurFL_TouchGround);
        Assert.True(Get<CameraTpsBehaviour>("Camera_TPS").activeWorldPosition);
        Assert.True(rb.angularVelocity.magnitude < 0.01f);
        // Starting from almost no spin, 15 frames of left in the air spin the body about its local
        // right axis, with a component below -0.1. The up axis tilts more than 1 degree from world
        // up.
        Run(15, "left");
        Assert.True(Vector3.Dot(rb.angularVelocity, Bob.transform.right) < -0.1f);
        Assert.True(Angle(Bob.transform.up, Vector3.up) > 1);
    }

    [Fact]
    public void RRespawnsANewCarThatTheCamerasFind()
    {
        Start();
        GameObject old = Bob;
        FindSomething find = Get<FindSomething>("Camera_TPS");
        CameraSwitchSystem cameras = Get<CameraSwitchSystem>("CameraSwitchSystem");
        Engine.Frame("r");
        // On the same frame as R, the camera has already found the new car and the old car is
        // gone.
        Assert.True(find.bobIsHere);
        Assert.True(old == null);
        GameObject bob = Bob;
        // The new car appears at (0, 2, 0).
        Assert.Equal(new Vector3(0, 2, 0), bob.transform.position);
        for (int i = 0; i < 3; i++)
        {
            Engine.Frame();
            Assert.True(find.bobIsHere);
        }
        // Cameras 02 and 03 and their audio objects are parented under the new car, so its
        // transform is their root.
        Assert.Same(bob.transform, cameras.camera02.transform.root);
        Assert.Same(bob.transform, cameras.audioCamera02.transform.root);
        Assert.Same(bob.transform, cameras.camera03.transform.root);
        Assert.Same(bob.transform, cameras.audioCamera03.transform.root);
    }

    [Fact]
    public void VCyclesTheFourCamerasAndWrapsWithOneCameraAndListenerOn()
    {
        Start();
        CameraSwitchSystem cameras = Get<CameraSwitchSystem>("CameraSwitchSystem");
        string[] views = { "Camera_TPS", "cameraFPS", "cameraPatin", "Camera_helico" };
        // The car replays or stops the effect from its speed each frame, so it is held still here
        // to see what the switch itself does to the effect.
        Car.enabled = false;
        ParticleSystem effect = Get<ParticleSystem>("particleSpeedEffect");
        effect.Play();
        // One press per step, followed by a frame with no key, moves the active camera 1 → 2 → 3 →
        // 4 and then wraps back to 1.
        foreach (int active in new[] { 2, 3, 4, 1 })
        {
            Engine.Frame("v");
            Engine.Frame();
            Assert.Equal(active, cameras.activeCamera);
            for (int i = 0; i < 4; i++)
            {
                // views[active - 1] is the only camera, and the only listener, left enabled.
                Assert.Equal(i == active - 1, Get<Camera>(views[i]).enabled);
                Assert.Equal(i == active - 1, Get<AudioListener>(views[i]).enabled);
            }
            // The effect, started before the loop, keeps playing only while camera 2 or 3 is
            // active; cameras 4 and 1 stop it.
            Assert.Equal(active == 2 || active == 3, effect.isPlaying);
        }
    }

    [Fact]
    public void CamerasFollowTheDrivingCar()
    {
        Start();
        Transform target = Get<Transform>("camera_target"), lookAt = Get<Transform>("camera_lookAtTarget");
        Transform tps = Get<Transform>("Camera_TPS"), helico = Get<Transform>("Camera_helico");
        Vector3 offset = helico.GetComponent<CameraHelicoBehaviour>().offset;
        for (int i = 0; i < 200; i++)
        {
            Vector3 desired = target.position + offset, before = helico.position;
            Engine.Frame("x");
            // Each frame the helicopter camera may not move farther from target + offset than it
            // was before the frame.
            Assert.True(Vector3.Distance(helico.position, desired) <= Vector3.Distance(before, desired));
            Assert.True(Vector3.Distance(tps.position, target.position) < 3);
            Assert.True(Angle(helico.forward, lookAt.position - helico.position) < 5);
            // The TPS camera's aim is checked only from frame 20 onward, which gives it time to
            // turn toward the car.
            Assert.True(i < 20 || Angle(tps.forward, lookAt.position - tps.position) < 10);
        }
        Assert.True(helico.position.x < -40);
    }

    [Fact]
    public void IDeliversOneChariotAtTheTargetAndNoSecondWhileOneExists()
    {
        Start();
        Engine.Frame("i");
        GameObject chariot = Chariot;
        Assert.Equal(GameObject.Find("DeliveryTarget").transform.position, chariot.transform.position);
        // The first chariot is renamed so that any new delivery would show up under the default
        // clone name.
        chariot.name = "first";
        Run(10, "i");
        // The empty frame releases i, so the last i is a fresh press and still must not deliver a
        // second chariot.
        Engine.Frame();
        Engine.Frame("i");
        Assert.True(GameObject.Find("chariot(Clone)") == null);
        Assert.Same(chariot, Chariot);
    }

    [Fact]
    public void KJoinsTheChariotBehindTheCarAndSpaceLetsItGoToBeDestroyed()
    {
        Start();
        Engine.Frame("i");
        Run(30);
        GameObject chariot = Chariot;
        ConfJointTest conf = chariot.GetComponent<ConfJointTest>();
        // K snaps the chariot onto the car's position and attaches it with a ConfigurableJoint to
        // the car's Rigidbody.
        Engine.Frame("k");
        Assert.Equal(Bob.transform.position, chariot.transform.position);
        Assert.True(conf.attached);
        ConfigurableJoint joint = chariot.GetComponent<ConfigurableJoint>();
        Assert.Same(Bob.GetComponent<Rigidbody>(), joint.connectedBody);
        Assert.Equal(new Vector3(1.4f, 0.9f, 0), joint.connectedAnchor);
        // The limits are high X 5, low X -5 and Y 20, and the YZ spring is 500 with damper 80.
        Assert.Equal(new[] { 5f, -5f, 20f, 500f, 80f }, new[] { joint.highAngularXLimit.limit, joint.lowAngularXLimit.limit, joint.angularYLimit.limit, joint.angularYZLimitSpring.spring, joint.angularYZLimitSpring.damper });
        Engine.Frame();
        Run(100, "x");
        Assert.True(Bob.transform.position.x < -15);
        // While the car drives, the chariot stays within 0.1 of the anchor point (1.4, 0.9, 0) in
        // the car's space and keeps its up within 5 degrees of the car's.
        Assert.True(Vector3.Distance(Bob.transform.TransformPoint(new Vector3(1.4f, 0.9f, 0)), chariot.transform.position) < 0.1f);
        Assert.True(Angle(Bob.transform.up, chariot.transform.up) < 5);
        Engine.Frame("space");
        Engine.Frame();
        // Space followed by one frame removes the joint and clears attached.
        Assert.True(chariot.GetComponent<ConfigurableJoint>() == null);
        Assert.False(conf.attached);
        // The released chariot still exists 490 frames later and is destroyed within the next 15
        // frames.
        Run(490);
        Assert.True(chariot != null);
        Run(15);
        Assert.True(chariot == null);
    }

    [Fact]
    public void DetachedTrailerWheelsGiveNoSuspensionNorBrakeForce()
    {
        Start();
        Engine.Frame("i");
        GameObject chariot = Chariot;
        amortisseurRemorque wheel = Get<amortisseurRemorque>("wheel0");
        // c is pressed and then held for 40 frames while the chariot is unattached.
        Engine.Frame("c");
        Run(40, "c");
        Assert.True(wheel.groundTouch);
        Assert.False(wheel.newAttached);
        Vector3 position = chariot.transform.position;
        // Braking the car does not move the detached chariot: it stays at x 6 and z 8 within
        // 0.001. Its height stays in 0..0.06, so its wheels push nothing up.
        Assert.InRange(position.x, 5.999f, 6.001f);
        Assert.InRange(position.z, 7.999f, 8.001f);
        Assert.InRange(position.y, 0f, 0.06f);
        Assert.Equal(new Vector3(0.1f, -0.1f, 0), chariot.GetComponent<Rigidbody>().centerOfMass);
        // K followed by an empty frame marks the trailer wheel attached; space followed by an
        // empty frame clears it again.
        Engine.Frame("k");
        Engine.Frame();
        Assert.True(wheel.newAttached);
        Engine.Frame("space");
        Engine.Frame();
        Assert.False(wheel.newAttached);
    }

    // masterSystem swaps the car in its Start on the first frame: the copy must hear keys held from then on.
    [Fact]
    public void KeysHeldFromTheFirstFrameReachTheSwappedCarWithoutErrors()
    {
        TextWriter stderr = Console.Error;
        var log = new StringWriter();
        try
        {
            Console.SetError(log);
            Engine.Reset();
            Scenes.Car();
            // The first scene runs only three frames with b held, exercising the handbrake across
            // the car swap. The second scene gets throttle from its first frame.
            Run(3, "b");
            Engine.Reset();
            Scenes.Car();
            Run(100, "x");
        }
        finally
        {
            Console.SetError(stderr);
        }
        Assert.DoesNotContain("Error", log.ToString());
        // The car moved past -5 and nothing was logged as an error, so the held keys reached the
        // swapped car.
        Assert.True(Bob.transform.position.x < -5);
    }

    [Fact]
    public void AckermannGivesTheInnerWheelTheLargerAngle()
    {
        Start();
        CarController_01 car = Car;
        amortisseur_01 fr = car.amortisseur03, fl = car.amortisseur04;
        // Each wheel's angle is atan(wheelBase / radius) in degrees. For example, with wheelBase
        // 2.5, radius 5 and rearTrack 1.5, the inner wheel uses 4.25 and gets 30.47 degrees, and
        // the outer uses 5.75 and gets 23.50.
        Func<float, double> angle = radius => Math.Atan(car.wheelBase / radius) * 180 / Math.PI;
        Engine.Frame("right");
        float r = car.currentTurnRadius;
        Assert.Equal(angle(r - car.rearTrack / 2), fr.steerAngle, 2);
        Assert.Equal(angle(r + car.rearTrack / 2), fl.steerAngle, 2);
        Engine.Frame("left");
        r = car.currentTurnRadius;
        // Turning left mirrors this: the left front wheel is inner, and both angles are negative.
        Assert.Equal(-angle(r - car.rearTrack / 2), fl.steerAngle, 2);
        Assert.Equal(-angle(r + car.rearTrack / 2), fr.steerAngle, 2);
        Engine.Frame();
        // A frame with no steering key returns all four wheels, rear ones included, to exactly 0.
        Assert.Equal(new[] { 0f, 0f, 0f, 0f }, new[] { fr.steerAngle, fl.steerAngle, car.amortisseur01.steerAngle, car.amortisseur02.steerAngle });
    }

    [Fact]
    public void TurnRadiusGrowsWithSpeedClampedAndSpeedIsCappedAtMaxSpeedMS()
    {
        Start();
        CarController_01 car = Car;
        Run(60, "x");
        Assert.InRange(car.vitesseMS, 5f, 20f);
        // The radius grows linearly with speed. For example, min 5, max 15, speed 10 and
        // maxSpeedMS 40 give 5 + 10·10/40 = 7.5.
        Assert.Equal(car.minTurnRadius + (car.maxTurnRadius - car.minTurnRadius) * car.vitesseMS / car.maxSpeedMS, car.currentTurnRadius, 3);
        // Lowering the cap mid-run: the speed must settle at 15 without exceeding 15.5, and the
        // radius then sits exactly at maxTurnRadius.
        car.maxSpeedMS = 15;
        for (int i = 0; i < 150; i++)
        {
            Engine.Frame("x");
            Assert.True(car.rb.velocity.magnitude < 15.5f);
        }
        Assert.InRange(car.vitesseMS, 14.9f, 15.5f);
        Assert.Equal(car.maxTurnRadius, car.currentTurnRadius);
    }

    [Fact]
    public void PanelsBreakOnlyAboveSpeedDepritLimitAndOnlyOnce()
    {
        Start();
        CarController_01 car = Car;
        Run(150, "x");
        // After 150 frames of throttle the car coasts with no keys into the wall, and the impact
        // speed must be above 91 km/h but not above speedDepritLimit.
        Assert.True(Until(() => car.collisionForce > 0, 400));
        Assert.InRange(car.vitesseKmH, 91f, car.speedDepritLimit);
        // Below the limit no ray length is zeroed and panel 01 is still there.
        Assert.All(car.rayLength00, length => Assert.Equal(car.rayLength, length));
        Assert.True(car.carossElement01 != null);
        // T respawns the car, which then drives with throttle held until a faster impact breaks
        // panel 01.
        Engine.Frame("t");
        Assert.True(Until(() => car.carossElement01 == null, 400, "x"));
        // Debris 01 is hidden by hand. Five more frames against the wall must not show it again,
        // so the break runs only once.
        car.debritElement01.SetActive(false);
        Run(5, "x");
        Assert.False(car.debritElement01.activeSelf);
        Assert.True(car.carossElement05 == null);
    }

    [Fact]
    public void DeathNeedsBothForceOver100000AndSpeedOver90()
    {
        Start();
        CarController_01 car = Car;
        // First case: a shorter run-up gives a force above 100000 but a speed of at most 90 km/h,
        // and the car survives.
        Run(110, "x");
        Assert.True(Until(() => car.collisionForce > 0, 500));
        Assert.True(car.collisionForce > 100000 && car.vitesseKmH <= 90);
        Assert.False(car.dead);
        Start();
        car = Car;
        Run(150, "x");
        // Second case: halving the mass gives a speed above 90 km/h but a force under 100000; the
        // car again survives and the death text stays empty.
        car.rb.mass = 50;
        Assert.True(Until(() => car.collisionForce > 0, 500));
        Assert.True(car.collisionForce < 100000 && car.vitesseKmH > 90);
        Assert.False(car.dead);
        Assert.Equal("", Get<Text>("death_text").text);
    }

    // The spring is scaled by the share of the ray (spring and wheel) left below the ground hit.
    [Fact]
    public void WheelsScaleTheirSpringByTheShareOfTheRayBelowTheHit()
    {
        Start();
        Engine.Frame("i");
        Run(40);
        amortisseur_01 wheel = Car.amortisseur01;
        Assert.True(wheel.groundTouch);
        // For example, a wheel 0.3 from its target with rayLength 1 gives 0.7; the car wheel and
        // the trailer wheel both use this formula, checked to three decimals.
        Assert.Equal(1 - Vector3.Distance(wheel.transform.position, wheel.target.position) / wheel.rayLength, wheel.distancePercentage, 3);
        amortisseurRemorque trailer = Get<amortisseurRemorque>("wheel0");
        Assert.True(trailer.groundTouch);
        Assert.Equal(1 - Vector3.Distance(trailer.transform.position, trailer.target.position) / trailer.rayLength, trailer.distancePercentage, 3);
    }

    // With no car in the scene the chariot finds none, and space still lets it go.
    [Fact]
    public void WithNoCarTheChariotStillLetsGoOnSpace()
    {
        Start();
        Engine.Frame("i");
        GameObject chariot = Chariot;
        TextWriter stderr = Console.Error;
        var log = new StringWriter();
        try
        {
            Console.SetError(log);
            // The car is destroyed before space is pressed on the unattached chariot.
            UnityEngine.Object.Destroy(Bob);
            Run(2);
            Engine.Frame("space");
            Run(505);
        }
        finally
        {
            Console.SetError(stderr);
        }
        // No error is logged from ConfJointTest.Update, and the chariot is destroyed within the
        // 505 frames.
        Assert.DoesNotContain("ConfJointTest.Update", log.ToString());
        Assert.True(chariot == null);
    }

    [Fact]
    public void KBeforeTenSecondsCancelsTheDetachedChariotsDestruction()
    {
        Start();
        Engine.Frame("i");
        Run(30);
        GameObject chariot = Chariot;
        Engine.Frame("k");
        // The chariot is attached and then released on the next frame, which starts its
        // destruction countdown.
        Engine.Frame("space");
        Run(300);
        // Reattaching 300 frames after the release must cancel the countdown: 400 frames later,
        // 700 after the release, the chariot still exists and is attached.
        Engine.Frame("k");
        Run(400);
        Assert.True(chariot != null);
        Assert.True(chariot.GetComponent<ConfJointTest>().attached);
    }
}
