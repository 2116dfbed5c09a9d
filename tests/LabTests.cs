/*
 * Xunit tests for the lab, physics and thruster scenes. Each test calls Start, which resets the
 * engine and builds one scene but runs no frames. A test then runs frames with held keys, finds
 * objects by name only, and compares results against values worked out from the frame time Dt. The
 * two Near overloads set the tolerance: an inclusive range for floats and a strict distance bound
 * for vectors.
 */
using System;
using System.IO;
using System.Reflection;
using UnityEngine;
using Xunit;

// The experiment scenes (lab, physics, thruster) run as the example program runs them.
public class LabTests
{
    /// <summary>
    /// Seconds per frame that the expected values are worked out from; for example, moving at 2
    /// units per second covers 2 * Dt = 0.04 in one frame.
    /// </summary>
    const float Dt = 0.02f;

    static void Run(int frames, params string[] keys)
    {
        for (int i = 0; i < frames; i++)
        {
            Engine.Frame(keys);
        }
    }

    static Transform At(string name)
    {
        // Looks up by name only, with no tag fallback; a missing name throws
        // NullReferenceException.
        return GameObject.Find(name).transform;
    }

    static T Get<T>(string name)
    {
        return GameObject.Find(name).GetComponent<T>();
    }

    static void Near(float expected, float actual, float tolerance = 0.001f)
    {
        Assert.InRange(actual, expected - tolerance, expected + tolerance);
    }

    static void Near(Vector3 expected, Vector3 actual, float tolerance = 0.001f)
    {
        Assert.True(Vector3.Distance(expected, actual) < tolerance, "expected " + expected + ", got " + actual);
    }

    /// <summary>
    /// No frame runs here, so a test can read the state before the first frame, as the render queue
    /// test does.
    /// </summary>
    static void Start(Action scene)
    {
        Engine.Reset();
        scene();
    }

    [Fact]
    public void Raycast01_ComesToRestAtTheCeilingsEdge()
    {
        Start(Scenes.Lab);
        Run(200);
        // The tolerance 0.041 is just over one frame's step of 2 * Dt. Still being there one frame
        // later shows the object has stopped rather than passing through.
        Near(5, At("Raycast_01").position.x, 0.041f);
        Run(1);
        Near(5, At("Raycast_01").position.x, 0.041f);
    }

    [Fact]
    public void Raycast01_GoesTowardTargetUnderSomethingElseBackTowardOrigin()
    {
        Start(Scenes.Lab);
        Run(1);
        // One frame moves the object 2 * Dt = 0.04 along +X from its start. Placed at x 7 instead,
        // it moves 0.04 back toward the origin.
        Near(new Vector3(2 * Dt, 1, -10), At("Raycast_01").position);
        At("Raycast_01").position = new Vector3(7, 1, -10);
        Run(1);
        Near(new Vector3(7 - 2 * Dt, 1, -10), At("Raycast_01").position);
    }

    [Fact]
    public void Raycast02_MovesOnKeysAndPlacesItsObjectOnTheSlope()
    {
        Start(Scenes.Lab);
        Run(1);
        // After one frame the object sits at (28, 0, 0), upright on flat ground.
        Near(new Vector3(28, 0, 0), At("ObjectToPlace").position);
        Near(Vector3.up, At("ObjectToPlace").up);
        Run(50, "up");
        // 50 frames of up move the caster 5 units along -X. The placed object lands at height
        // 0.5535 on the slope, with its up within 0.01 of the normal of a 15 degree slope about Z.
        Near(new Vector3(23, 1.5f, 0), At("Raycast_02").position);
        Near(new Vector3(23, 0.5535f, 0), At("ObjectToPlace").position);
        Vector3 normal = Quaternion.Euler(0, 0, -15) * Vector3.up;
        Near(normal, At("ObjectToPlace").up, 0.01f);
        Run(10, "right");
        // Ten frames of right move the caster 1 unit along +Z.
        Near(new Vector3(23, 1.5f, 1), At("Raycast_02").position);
    }

    [Fact]
    public void Raycast03_SnapsOntoTheGround()
    {
        Start(Scenes.Lab);
        Run(1);
        Near(new Vector3(40, 0, 0), At("Raycast_03").position);
        Near(new Vector3(0, 3, 0), Get<Raycast_03>("Raycast_03").current);
    }

    [Fact]
    public void TransformLocalToWorld_PointVectorDirection()
    {
        Start(Scenes.Lab);
        Run(1);
        var script = Get<transformLocalToWorld_01>("transformLocalToWorld_01");
        // The three results differ as in Transform: TransformPoint adds localPosition,
        // TransformVector rotates and scales without it, and TransformDirection only rotates,
        // hence (5,0,2), (0,0,2) and (0,0,1).
        Near(new Vector3(5, 0, 2), script.Vpoint);
        Near(new Vector3(0, 0, 2), script.Vvector);
        Near(new Vector3(0, 0, 1), script.Vdirection);
    }

    [Fact]
    public void Amortisseur04_PointBFollowsTheSine()
    {
        Start(Scenes.Lab);
        Run(50);
        var spring = Get<amortisseur_04>("amortisseur_04");
        // 50 frames of 0.02 s make 1 second, so point B is at sin(1), with its target 0.1 below
        // that.
        Near(1, spring.timeToBreakSpring);
        Near(Mathf.Sin(1), spring.currentPointB);
        Near(Mathf.Sin(1) - 0.1f, spring.pointBToReach);
        Near(2, spring.distanceAC);
    }

    [Fact]
    public void MaskObject_SetsRenderQueue()
    {
        Start(Scenes.Lab);
        // The render queue is still 2000 before the first frame and becomes 3002 after it.
        Assert.Equal(2000, Get<MeshRenderer>("MaskObject").material.renderQueue);
        Run(1);
        Assert.Equal(3002, Get<MeshRenderer>("MaskObject").material.renderQueue);
    }

    [Fact]
    public void Rotation01_RollsAndMovesWhileTheCameraWatches()
    {
        Start(Scenes.Lab);
        Run(1, "right", "up");
        Transform cube = At("Rotation_01");
        // One frame of right rolls the cube 90 * Dt = 1.8 degrees about Z, and up moves it 0.1
        // along that rolled right from (70, 1, 0).
        Vector3 right = Quaternion.Euler(0, 0, 90 * Dt) * Vector3.right;
        Near(right, cube.right);
        Near(new Vector3(70, 1, 0) + right * 0.1f, cube.position);
        Run(49, "right", "up");
        // 50 frames of 1.8 degrees make 90, so the cube's right points up; the camera faces the
        // cube.
        Near(Vector3.up, cube.right);
        Transform camera = At("CameraLookAt");
        Near((cube.position - camera.position).normalized, camera.forward);
    }

    [Fact]
    public void RotationSmooth01_EasesYawToTiltAndBack()
    {
        Start(Scenes.Lab);
        Run(1, "right");
        // One frame reaches 6 degrees, a tenth of the 60 that 100 frames reach; 100 frames without
        // keys bring it back to 0.
        Near(6, At("RotationSmooth_01").rotation.eulerAngles.y, 0.01f);
        Run(99, "right");
        Near(60, At("RotationSmooth_01").rotation.eulerAngles.y, 0.01f);
        Run(100);
        Near(0, At("RotationSmooth_01").rotation.eulerAngles.y, 0.01f);
    }

    [Fact]
    public void TouchInput_ButtonStatesInOrderAndLeftWins()
    {
        Start(Scenes.Lab);
        Run(1);
        var left = Get<TouchButton>("LeftButton");
        var input = Get<InputManager>("InputManager");
        left.PressDown();
        Run(1);
        // The states go PressedDown, Held, Released and then None, one per frame. HorizontalInput
        // reads -Dt = -0.02 with the left button alone or just released, and -0.04 when both
        // buttons are down or when the left key is held.
        Assert.Equal(InputManager.ButtonState.PressedDown, left.CurrentState);
        Near(-Dt, input.HorizontalInput);
        Run(1);
        Assert.Equal(InputManager.ButtonState.Held, left.CurrentState);
        Get<TouchButton>("RightButton").PressDown();
        Run(1);
        Near(-2 * Dt, input.HorizontalInput);
        left.Release();
        Run(1);
        Assert.Equal(InputManager.ButtonState.Released, left.CurrentState);
        Near(-Dt, input.HorizontalInput);
        Run(1);
        Assert.Equal(InputManager.ButtonState.None, left.CurrentState);
        Get<TouchButton>("RightButton").Release();
        Run(1, "left");
        Near(-2 * Dt, input.HorizontalInput);
    }

    [Fact]
    public void RayTest_CastsEveryStepWithoutError()
    {
        Start(Scenes.Lab);
        TextWriter error = Console.Error;
        var log = new StringWriter();
        Console.SetError(log);
        // hit is a private instance field, so it is read by reflection with NonPublic; the
        // distance is 1, and 1.5 after the object is moved to (90, 1.5, 0).
        FieldInfo field = typeof(rayTest).GetField("hit", BindingFlags.Instance | BindingFlags.NonPublic);
        try
        {
            Run(1);
            Near(1, ((RaycastHit)field.GetValue(Get<rayTest>("rayTest"))).distance);
            At("rayTest").position = new Vector3(90, 1.5f, 0);
            Run(1);
            Near(1.5f, ((RaycastHit)field.GetValue(Get<rayTest>("rayTest"))).distance);
        }
        finally
        {
            Console.SetError(error);
        }
        Assert.DoesNotContain("Error", log.ToString());
    }

    [Fact]
    public void Raycast04_HoversOnSpringAndDamper()
    {
        Start(Scenes.Physics);
        Run(200);
        // The body settles at 1.2 · (1 - 98.1/400) ≈ 0.906 with no velocity. After a push of 1
        // along X it slows but still has 0.1..0.9 left after 50 frames.
        Near(1.2f * (1 - 10 * 9.81f / 400), At("Raycast_04").position.y, 0.01f);
        Near(Vector3.zero, Get<Rigidbody>("Raycast_04").velocity, 0.01f);
        Get<Rigidbody>("Raycast_04").velocity = Vector3.right;
        Run(50);
        Assert.InRange(Get<Rigidbody>("Raycast_04").velocity.x, 0.1f, 0.9f);
    }

    [Fact]
    public void RbMovement_PushesAlongLocalMinusXAndTurns()
    {
        Start(Scenes.Physics);
        Run(51, "up");
        // After 51 frames of up the velocity is (-10, 0, 0), while the km/h reading is 49 · 0.2 ·
        // 3.6 = 35.28, the speed of two frames earlier.
        Near(new Vector3(-10, 0, 0), Get<Rigidbody>("RbMovement").velocity, 0.01f);
        Near(49 * 0.2f * 3.6f, Get<RbMovement>("RbMovement").VitesseKmH, 0.01f);
        Run(50, "right");
        // 50 frames of right turn the body 10 degrees, and its velocity gains more than 5 along
        // its forward axis with none vertical.
        Near(10, At("RbMovement").rotation.eulerAngles.y, 0.01f);
        Vector3 velocity = Get<Rigidbody>("RbMovement").velocity;
        Near(0, velocity.y);
        Assert.True(Vector3.Dot(velocity, At("RbMovement").forward) > 5, "no push to the right: " + velocity);
    }

    [Fact]
    public void RbMovement02_PedalsMoveItAndThePivotSwingsIt()
    {
        Start(Scenes.Physics);
        Run(1);
        // A first frame with no keys comes before 50 frames of x, which reach (-4.9, 0, 0).
        Run(50, "x");
        var movement = Get<RbMovement_02>("RbMovement_02");
        Near(Vector3.right, movement.moveVertical);
        Near(new Vector3(-4.9f, 0, 0), Get<Rigidbody>("RbMovement_02").velocity, 0.01f);
        Assert.True(At("RbMovement_02").position.x < -1, "the body stays at " + At("RbMovement_02").position);
        Run(1, "c");
        Near(Vector3.left, movement.moveVertical);
        Near(new Vector3(0.2f, -0.3f, 0.1f), Get<Rigidbody>("RbMovement_02").centerOfMass);
        Run(1, "right");
        Near(new Vector3(1, 0.3f, 2), At("pivotPoint").localPosition);
        Vector3 body = At("RbMovement_02").position, pivot = At("pivotPoint").position;
        Run(1, "right");
        // The second frame of right swings the body 1 degree about the pivot: the body-to-pivot
        // offset is rotated by Euler(0, 1, 0), and the yaw reaches 2.
        Vector3 swung = Quaternion.Euler(0, 1, 0) * (body - pivot) + pivot;
        Near(swung.z, At("RbMovement_02").position.z);
        Near(2, At("RbMovement_02").rotation.eulerAngles.y);
    }

    [Fact]
    public void Amortisseur02_SetsVelocityUpNearGround()
    {
        Start(Scenes.Physics);
        Rigidbody body = Get<Rigidbody>("amortisseur_02");
        Run(1);
        // One frame of gravity gives -9.81 · 0.02 = -0.1962. Once the velocity is no longer
        // negative, it is 10 + (1 - 9.81) · 0.02 = 9.8238.
        Near(-9.81f * Dt, body.velocity.y);
        while (body.velocity.y < 0)
        {
            Run(1);
        }
        Near(10 + (1 - 9.81f) * Dt, body.velocity.y);
        Assert.InRange(At("amortisseur_02").position.y, 0.25f, 0.5f + 10 * Dt);
    }

    [Fact]
    public void Amortisseur03_SleepsNearGround()
    {
        Start(Scenes.Physics);
        Run(25);
        float height = At("amortisseur_03").position.y;
        // After 25 frames the body is 0.45..0.5 high. It then stays at that height with zero
        // velocity for 100 frames.
        Assert.InRange(height, 0.45f, 0.5f);
        Run(100);
        Near(height, At("amortisseur_03").position.y);
        Near(Vector3.zero, Get<Rigidbody>("amortisseur_03").velocity);
    }

    [Fact]
    public void ThrusterScript2_UpSlidesAlongMinusX()
    {
        Start(Scenes.Physics);
        Run(51, "up");
        var sled = Get<ThrusterScript2>("ThrusterScript2");
        // After 51 frames of up the sled is at (-25, 0.25, 50), moving -25 along X, 0.25 above the
        // ground.
        Near(new Vector3(-25, 0.25f, 50), At("ThrusterScript2").position);
        Near(new Vector3(-25, 0, 0), sled.velocityUpdate, 0.01f);
        Assert.True(sled.groundHit);
        Near(0.25f, sled.groundDistance);
    }

    [Fact]
    public void ThrusterScript2_ReadsInputOnlyWhileGroundedByTheLastThruster()
    {
        Start(Scenes.Physics);
        var sled = Get<ThrusterScript2>("ThrusterScript2");
        // Raising thruster1 does not change groundHit, but raising thruster4 does: only the last
        // thruster's ray decides it.
        At("thruster1").localPosition += Vector3.up * 5;
        Run(2, "up");
        Assert.True(sled.groundHit);
        At("thruster4").localPosition += Vector3.up * 5;
        Run(1);
        Assert.False(sled.groundHit);
        float x = At("ThrusterScript2").position.x;
        Run(1);
        // Without ground, one frame moves the sled 0.5 further along -X.
        Near(x - 0.5f, At("ThrusterScript2").position.x);
        At("thruster4").localPosition -= Vector3.up * 5;
        Run(2);
        // With thruster4 back down and no key held, the force is zero.
        Near(Vector3.zero, sled.force);
    }

    [Fact]
    public void ThrusterScript1_FallsThenHoversAndPushes()
    {
        Start(Scenes.Thruster);
        var thruster = Get<ThrusterScript1>("ThrusterScript1");
        Rigidbody body = Get<Rigidbody>("ThrusterScript1");
        // The body falls until the thrusters reach the ground, and gravity is off from then on.
        while (thruster.distancePercentage == 0)
        {
            Run(1);
        }
        Assert.Equal(Vector3.zero, UnityEngine.Physics.gravity);
        // For example, a share of 0.8 gives 4 · 200 · 0.8 · 0.0004 = 0.256 upward; placing the
        // body at y 0.3 gives exactly that 0.8.
        Near(4 * 200 * thruster.distancePercentage * Dt * Dt, body.velocity.y, 0.0001f);
        At("ThrusterScript1").position = new Vector3(0, 0.3f, 0);
        body.velocity = Vector3.zero;
        Run(1);
        Near(0.8f, thruster.distancePercentage);
        Near(4 * 200 * 0.8f * Dt * Dt, body.velocity.y, 0.0001f);
    }

    [Fact]
    public void ThrusterScript1_GravityOffAndBackByTheLastThruster()
    {
        Start(Scenes.Thruster);
        Run(1);
        // Gravity is 9.8 downward while falling and zero once hovering. Lifting thruster1 keeps it
        // zero, and lifting thruster4, the last thruster, turns gravity back on.
        Assert.Equal(Vector3.down * 9.8f, UnityEngine.Physics.gravity);
        Run(40);
        Assert.Equal(Vector3.zero, UnityEngine.Physics.gravity);
        At("thruster1").localPosition += new Vector3(0, 1, -1);
        Run(1);
        Assert.Equal(Vector3.zero, UnityEngine.Physics.gravity);
        At("thruster4").localPosition += new Vector3(0, 1, 1);
        Run(1);
        Assert.Equal(Vector3.down * 9.8f, UnityEngine.Physics.gravity);
    }

    [Fact]
    public void UnknownScene_ListsScenesAndFails()
    {
        Assert.Equal(1, Program.Main(new[] { "nosuch" }));
    }
}
