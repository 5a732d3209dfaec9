/*
 * Drives the DemoGame scene through a Session that takes text commands (frames, calls, field sets,
 * and key, axis, pointer, touch and trigger events) and returns what they print, and reads scene
 * objects directly for the rest. Axis reads an input value by having the session print it, Near
 * compares vectors within 0.01, and Push gives the velocity of one car push turned by a yaw. Input
 * and PlayerPrefs are static, so the swipe and prefs tests that use them directly act on state
 * shared by the whole process.
 */
using System.Globalization;
using System.Linq;
using CoreEngine.GameManager;
using CoreEngine.InputControllers;
using CoreEngine.Player;
using UnityEngine;
using Xunit;

namespace Tests
{
    /// <summary>
    /// The DemoGame scene: game events and restart, pause, input and on-screen controls, the human and
    /// its hand, vehicles, the wheel, the sphere and the ragdoll tools.
    /// </summary>
    public class DemoGameTests
    {
        private readonly Session demo = new Session("DemoGame");

        /// <summary>
        /// Reads Jump during the frame, after InputController's Update.
        /// </summary>
        private class Probe : MonoBehaviour
        {
            /// <summary>
            /// Holds one character per frame: D on the frame Jump goes down, U on the frame it goes
            /// up, and "-" otherwise; Down is checked first, so a frame with both would show D.
            /// </summary>
            public string seen = "";

            private void Update()
            {
                seen += InputController.GetAxisDown("Jump") ? "D" : InputController.GetAxisUp("Jump") ? "U" : "-";
            }
        }

        /// <summary>
        /// float.Parse's default number style accepts the newline the printed value ends with, and
        /// the invariant culture keeps a value such as 0.4 readable under a comma-decimal locale.
        /// </summary>
        private float Axis(string name)
        {
            return float.Parse(demo.Run("call - InputController.GetAxisValue " + name), CultureInfo.InvariantCulture);
        }

        private static void Near(Vector3 expected, Vector3 actual)
        {
            Assert.True((expected - actual).magnitude < 0.01f, "expected " + expected + ", got " + actual);
        }

        private static Vector3 Push(float yaw, float z = 2)
        {
            // Turns (0, 0, z) by yaw degrees about y, so Push(90) gives (2, 0, 0) and Push(0, -2)
            // gives (0, 0, -2).
            return Quaternion.Euler(0, yaw, 0) * new Vector3(0, 0, z);
        }

        [Fact]
        public void GameManagerRaisesItsEventsAndRestartReloadsTheScene()
        {
            string printed = demo.Run("frame", "call GameManager GameManager.Lose", "call GameManager GameManager.Win",
                "call GameManager GameManager.Pause", "call GameManager GameManager.GetReward");
            Assert.Equal("loseLevel\nwinLevel\ntapPause\ngetReward\n", printed);
            var old = demo.Get<GameManager>("GameManager");
            Assert.Equal("restartLevel\n", demo.Run("call GameManager GameManager.RestartLevel"));
            // RestartLevel prints at once, but the reload waits for this frame; after it the held
            // reference must compare equal to null, and a new GameManager must be found under the
            // same name.
            demo.Run("frame");
            Assert.True(old == null);
            Assert.NotNull(demo.Get<GameManager>("GameManager"));
        }

        [Fact]
        public void RestartTimerRestartsOnceOnScaledTimeAndZeroStaysIdle()
        {
            var old = demo.Get<GameManager>("GameManager");
            // Setting 0 after 1.5 must leave nothing pending through five 0.5 s frames; the second
            // 1.5 s timer gains nothing while timeScale is 0 and only 2 × 0.5 = 1.0 s afterwards,
            // so nothing prints yet.
            string printed = demo.Run("frame", "call GameManager GameManager.SetRestartTimer 1.5", "call GameManager GameManager.SetRestartTimer 0", "frame 5 0.5",
                "call GameManager GameManager.SetRestartTimer 1.5", "call - Time.set_timeScale 0", "frame 5 0.5", "call - Time.set_timeScale 1", "frame 2 0.5");
            Assert.Equal("", printed);
            // The next 0.5 s frame brings the scaled total to 1.5 s and prints restartLevel once;
            // the five frames after it must print nothing more.
            Assert.Equal("restartLevel\n", demo.Run("frame 1 0.5", "frame 5 0.5"));
            Assert.True(old == null);
        }

        [Fact]
        public void StartResumesAndSetTimeScalePausesAndResumesWhileClearPrefsDeletesAll()
        {
            (float, bool, bool) State() => (Time.timeScale, demo.Find("Canvas/Play").activeSelf, demo.Find("Canvas/Pause").activeSelf);
            // timeScale is set to 0 before the frame, so reading (1, false, true) after it shows
            // the game resuming on its own.
            demo.Run("call - Time.set_timeScale 0", "frame");
            Assert.Equal((1f, false, true), State());
            demo.Run("call SampleGameManager SampleGameManager.SetTimeScale 0");
            Assert.Equal((0f, true, false), State());
            demo.Run("call SampleGameManager SampleGameManager.SetTimeScale 1");
            Assert.Equal((1f, false, true), State());
            demo.Run("call - PlayerPrefs.SetInt money 5", "call - PlayerPrefs.SetString name x", "call SampleGameManager SampleGameManager.ClearPrefs");
            Assert.Empty(PlayerPrefs.Values);
        }

        [Fact]
        public void AxesFollowTheirKeysAndTheGamepad()
        {
            demo.Run("key RightArrow down", "frame");
            Assert.Equal(1, Axis("Horizontal"));
            demo.Run("key LeftArrow down", "frame");
            Assert.Equal(1, Axis("Horizontal"));
            demo.Run("key RightArrow up", "frame");
            Assert.Equal(-1, Axis("Horizontal"));
            demo.Run("key LeftArrow up", "axis Horizontal 0.4", "key JoystickButton0 down", "frame");
            // The host's 0.4 on Horizontal reaches LsX but not Horizontal, which follows the arrow
            // keys only, and JoystickButton0 reads as Jump.
            Assert.Equal(new[] { 0, 0.4f, 1 }, new[] { Axis("Horizontal"), Axis("LsX"), Axis("Jump") });
            demo.Run("set InputController InputController.useGamePad false", "frame");
            Assert.Equal(0, Axis("LsX") + Axis("Jump"));
        }

        [Fact]
        public void DownAndUpHoldOnlyForTheFrameOfTheChangeAndSetValueForOneFrame()
        {
            var probe = demo.Find("InputController").AddComponent<Probe>();
            // Space down and two frames give D and "-", and Space up and two frames give U and
            // "-"; SetAxisValue then makes Jump read 1 at once, down on the next frame and up on
            // the one after, which adds DU.
            demo.Run("key Space down", "frame", "frame", "key Space up", "frame", "frame", "call - InputController.SetAxisValue Jump 1");
            Assert.Equal(1, Axis("Jump"));
            demo.Run("frame", "frame");
            Assert.Equal("D-U-DU", probe.seen);
        }

        [Fact]
        public void AnUnknownAxisPrintsItsErrorAndReadsAsZeroOrFalse()
        {
            const string error = "Error: Axis <b>Nope</b> not found!\n";
            string printed = demo.Run("call - InputController.GetAxisValue Nope", "call - InputController.GetAxisDown Nope",
                "call - InputController.GetAxisUp Nope", "call - InputController.SetAxisValue Nope 1");
            Assert.Equal(error + "0\n" + error + "False\n" + error + "False\n" + error, printed);
        }

        [Fact]
        public void OnScreenButtonAndJoystickSetTheirAxes()
        {
            demo.Run("frame", "pointer down Canvas/JumpButton", "frame", "frame");
            Assert.Equal(1, Axis("Jump"));
            demo.Run("pointer up Canvas/JumpButton", "frame");
            Assert.Equal(0, Axis("Jump"));
            // The drag is (54, -27) from the joystick's resting point (200, 200); with the
            // 108-unit reach worked out in the next test, that is half and a quarter of it,
            // expected as delta (-0.5, -0.25) and as Horizontal 0.5 and Vertical -0.25.
            demo.Run("pointer down Canvas/Joystick", "pointer drag Canvas/Joystick 254 173", "frame");
            Near(new Vector3(-0.5f, -0.25f, 0), demo.Get<Joystick>("Canvas/Joystick").delta);
            Assert.Equal(new[] { 0.5f, -0.25f }, new[] { Axis("Horizontal"), Axis("Vertical") });
        }

        [Fact]
        public void JoystickKeepsToItsCircleAndRecentresOnRelease()
        {
            // Dragging to (400, 400) is (200, 200) from the centre, about 282.8 long, so the stick
            // stops on its circle along the diagonal: 276.37 - 200 = 76.37 = 108 × 0.7071, and
            // both axes read cos 45° ≈ 0.7071.
            demo.Run("frame", "pointer down Canvas/Joystick", "pointer drag Canvas/Joystick 400 400", "frame");
            var stick = demo.Find("Canvas/Joystick").transform;
            Near(new Vector3(276.37f, 276.37f, 0), stick.position);
            Assert.Equal(0.7071f, Axis("Horizontal"), 3);
            Assert.Equal(0.7071f, Axis("Vertical"), 3);
            demo.Run("pointer up Canvas/Joystick");
            Assert.Equal(0, Axis("Horizontal") + Axis("Vertical"));
            demo.Run("frame");
            Near(new Vector3(200, 200, 0), stick.position);
        }

        [Fact]
        public void SwipeGivesTheTouchDirectionBetweenFramesWhilePressed()
        {
            var swipe = demo.Get<Swipe>("Canvas/Swipe");
            // The touch moves (30, 40) between the two frames, which normalises by its length of
            // 50 to (0.6, 0.8).
            demo.Run("touch 100 100", "pointer down Canvas/Swipe 100 100", "frame", "touch 130 140", "frame");
            Near(new Vector3(0.6f, 0.8f, 0), swipe.delta);
            demo.Run("pointer up Canvas/Swipe", "touch 300 100", "frame");
            Near(Vector3.zero, swipe.delta);
            // The static touch list is set by hand, and OnPointerDown is called with pointerId 1,
            // so the swipe is expected to follow the touch whose fingerId matches the pressing
            // pointer.
            Input.touchList.Clear();
            Input.touchList.Add(new Touch { fingerId = 1, position = new Vector2(300, 100) });
            swipe.OnPointerDown(new UnityEngine.EventSystems.PointerEventData { pointerId = 1, position = new Vector2(300, 100) });
            demo.Run("frame");
            Input.touchList[0] = new Touch { fingerId = 1, position = new Vector2(270, 60) };
            demo.Run("frame");
            // (270, 60) - (300, 100) = (-30, -40), which normalises to (-0.6, -0.8).
            Near(new Vector3(-0.6f, -0.8f, 0), swipe.delta);
        }

        [Fact]
        public void HumanClampsHealthMovesJumpsLooksAndTakes()
        {
            var human = demo.Get<Human>("Human");
            demo.Run("set Human Human.Health 150");
            Assert.Equal(100, human.Health);
            demo.Run("set Human Human.Health -5");
            Assert.Equal(0, human.Health);
            demo.Run("frame", "call Human Human.Look 0.6,0.1", "call Human Human.Move 0,0,1", "call Human Human.Jump");
            // The expected angles fit 150 degrees per unit of Look: 0.6 turns the body to yaw 90,
            // and 0.1 pitches the head to 345, that is -15; Move 0,0,1 then goes 0.2 along the
            // turned forward (+x), and Jump sets an upward velocity of 5.
            Near(new Vector3(0, 90, 0), human.transform.eulerAngles);
            Near(new Vector3(345, 90, 0), human.head.eulerAngles);
            Near(new Vector3(0.2f, 0, 0), human.transform.position);
            Near(new Vector3(0, 5, 0), human.GetComponent<Rigidbody>().velocity);
            demo.Run("call Human Human.Look 0,-1");
            // Look 0,-1 would add 150 degrees of pitch, from -15 to 135, but the head is expected
            // to stop at 80.
            Near(new Vector3(80, 90, 0), human.head.eulerAngles);
            demo.Run("call Human Human.LookDef 10,20,0", "trigger enter Human/Hand Box", "call Human Human.TakeObject");
            Near(Quaternion.Euler(10, 20, 0) * Vector3.forward, human.head.rotation * Vector3.forward);
            Assert.NotNull(demo.Get<SpringJoint>("Box"));
        }

        [Fact]
        public void HandHighlightsABoxInReachTakesItOnASpringAndLetsGo()
        {
            var box = demo.Find("Box");
            var halo = demo.Find("Highlight");
            demo.Run("frame", "trigger enter Human/Hand Ball", "frame");
            Assert.False(halo.activeSelf);
            demo.Run("trigger enter Human/Hand Box", "set Box Transform.position 1,2,3", "frame");
            Assert.True(halo.activeSelf);
            Near(new Vector3(1, 2, 3), halo.transform.position);
            Near(Vector3.one * 1.05f, halo.transform.localScale);
            demo.Run("call Human/Hand HumanHand.Take", "frame");
            var joint = box.GetComponent<SpringJoint>();
            Assert.Equal(200, joint.spring);
            Assert.Same(demo.Get<Rigidbody>("Human/Hand"), joint.connectedBody);
            Assert.False(halo.activeSelf);
            demo.Run("call Human/Hand HumanHand.Take", "frame");
            Assert.Null(box.GetComponent<SpringJoint>());
            Assert.True(halo.activeSelf);
            demo.Run("call Human/Hand HumanHand.Take", "call Human/Hand HumanHand.Throw", "frame");
            Assert.Null(box.GetComponent<SpringJoint>());
            demo.Run("trigger exit Human/Hand Box", "frame");
            Assert.False(halo.activeSelf);
        }

        [Fact]
        public void ArrowsTurnAndPushTheCarOnEachPhysicsStep()
        {
            var car = demo.Find("Car");
            var body = car.GetComponent<Rigidbody>();
            Assert.Equal(new Vector3(0, -0.5f, 0), body.centerOfMass);
            // A 0.04 s frame with the default fixedDeltaTime of 0.02 fits two physics steps; each
            // step turns 2 degrees and then pushes 2 along the new heading, giving yaw 4 and
            // velocity Push(2) + Push(4), about (0.21, 0, 3.99).
            demo.Run("key RightArrow down", "key UpArrow down", "frame 1 0.04");
            Near(new Vector3(0, 4, 0), car.transform.eulerAngles);
            Near(Push(2) + Push(4), body.velocity);
        }

        [Fact]
        public void RightAndUpWinOverLeftAndDownAndTheBoatOnlyPrints()
        {
            var car = demo.Find("Car");
            var body = car.GetComponent<Rigidbody>();
            demo.Run("key LeftArrow down", "key DownArrow down", "frame");
            // The expected values fit one step: Left turns the car to -2 degrees, read as 358, and
            // Down pushes 2 backwards along that heading.
            Near(new Vector3(0, 358, 0), car.transform.eulerAngles);
            Near(Push(-2, -2), body.velocity);
            var velocity = body.velocity;
            demo.Run("key RightArrow down", "key UpArrow down", "frame 1 0.04");
            Near(new Vector3(0, 2, 0), car.transform.eulerAngles);
            // With all four arrows held, Right and Up win: two steps turn -2 to 0 and then to 2,
            // adding Push(0) + Push(2) to the earlier velocity.
            Near(velocity + Push(0) + Push(2), body.velocity);
            string printed = demo.Run("call Boat Boat.Move 0,0,1", "call Boat Boat.Rotate 0,1,0");
            Assert.Equal("Лодка плывет!\nЛодка поворачивает\n", printed);
            Assert.Equal(Vector3.zero, demo.Get<Rigidbody>("Boat").velocity);
            Assert.Equal(Quaternion.identity, demo.Find("Boat").transform.rotation);
        }

        [Fact]
        public void WheelSpinsAboutItsLocalXWithTheBikesSpeedAndTheSphereMovesEachFrame()
        {
            var wheel = demo.Find("Motorbike/Wheel").transform;
            var sphere = demo.Find("Sphere").transform;
            demo.Run("set Motorbike Motorbike_Controller.currentSpeed 4", "set Motorbike/Wheel Transform.localEulerAngles 0,90,0", "frame 1 0.5");
            // The expected values fit 15 degrees per second per unit of speed: 4 × 0.5 s × 15 = 30
            // about the local x, with the local yaw of 90 kept; the sphere moves 0.5 along z.
            Near(new Vector3(30, 90, 0), wheel.localEulerAngles);
            Near(new Vector3(0, 0, 0.5f), sphere.position);
            demo.Run("set Motorbike/Wheel RotateAroundLocal.isReverse true", "frame 1 0.25");
            // Reversed, the wheel turns 4 × 0.25 × 15 = 15 degrees back from 30; the sphere still
            // moves 0.5 in this 0.25 s frame, so its step is per frame, not per second.
            Near(new Vector3(15, 90, 0), wheel.localEulerAngles);
            Near(new Vector3(0, 0, 1), sphere.position);
        }

        [Fact]
        public void CheckCountsTheRagdollAndRemoveLishneeStripsIt()
        {
            Assert.Equal("Rigidbody:3\nJoint:2\nCollider:3\n", demo.Run("call Ragdoll Remover.Check"));
            demo.Run("call Ragdoll Remover.RemoveLishnee");
            Assert.Equal("Rigidbody:0\nJoint:0\nCollider:0\n", demo.Run("call Ragdoll Remover.Check"));
        }

        [Fact]
        public void RagdollOffAndOnToggleThePhysicsAndLaunchVelWhichDeleteVelDestroys()
        {
            var ragdoll = demo.Find("Ragdoll");
            demo.Run("call Ragdoll Remover.RaggdollOff");
            Assert.All(ragdoll.GetComponentsInChildren<Rigidbody>(), r => Assert.True(r.isKinematic));
            Assert.All(ragdoll.GetComponentsInChildren<Collider>(), c => Assert.True(c.isTrigger));
            demo.Run("call Ragdoll Remover.RaggdollOn");
            Assert.All(ragdoll.GetComponentsInChildren<Rigidbody>(), r => Assert.False(r.isKinematic));
            Assert.All(ragdoll.GetComponentsInChildren<Collider>(), c => Assert.False(c.isTrigger));
            var vel = demo.Find("Vel");
            Assert.True(vel.activeInHierarchy && !demo.Find("Rider").activeSelf);
            var push = vel.GetComponent<Rigidbody>();
            Assert.InRange(push.velocity.z, 500, 2999);
            Assert.InRange(push.angularVelocity.z, 1500, 4999);
            demo.Run("call Ragdoll Remover.DeleteVel");
            // DeleteVel leaves Vel in place until the frame ends, so it compares unequal to null
            // before the frame and equal to null after it.
            Assert.True(vel != null);
            demo.Run("frame");
            Assert.True(vel == null);
        }
    }
}
