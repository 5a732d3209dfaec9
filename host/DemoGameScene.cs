/*
 * Builds scene 1 by creating objects and wiring their fields the way a scene file would. The game
 * manager's events log their own names, and input axes and on-screen controls feed
 * InputController. A human with a trigger hand stands near a tagged box, beside vehicles and spawn
 * points. The chain of bones is joined for the ragdoll. Every object is a root unless a parent is
 * passed, so its command path starts at its own name.
 */
using System.Linq;
using CoreEngine.GameManager;
using CoreEngine.InputControllers;
using CoreEngine.Player;
using UnityEngine;
using UnityEngine.Events;
using Button = CoreEngine.InputControllers.Button;

namespace Host
{
    internal static partial class Scenes
    {
        /// <summary>
        /// Scene 1: the game manager and its events, pause buttons, input with on-screen controls, a human
        /// with a hand and a box, a car, a boat, the motorbike's wheel, a sphere, obstacles and a ragdoll.
        /// </summary>
        private static void DemoGame()
        {
            var manager = Make("GameManager");
            manager.AddComponent<GameManager>();
            var events = manager.AddComponent<GameEvents>();
            // Each UnityEvent field of GameEvents gets a listener that logs that field's name, so
            // raising an event leaves a log line naming it. The foreach variable is fresh on each
            // pass, so each lambda keeps its own field.
            foreach (var field in typeof(GameEvents).GetFields().Where(f => f.FieldType == typeof(UnityEvent)))
            {
                ((UnityEvent) field.GetValue(events)).AddListener(() => Debug.Log(field.Name));
            }

            var canvas = Make("Canvas", ui: true);
            var game = Make("SampleGameManager").AddComponent<SampleGameManager>();
            game.buttonPlay = Make("Play", canvas, ui: true);
            game.buttonPause = Make("Pause", canvas, ui: true);

            // Only Horizontal and Vertical are seeded, so only they can be set by the axis
            // command. "axis Jump 1" fails because Jump is not in Input.axes.
            Input.axes["Horizontal"] = 0;
            Input.axes["Vertical"] = 0;
            var input = Make("InputController").AddComponent<InputController>();
            input.useGamePad = true;
            input.axes = new[]
            {
                new Axis { axisName = "Horizontal", keyPositive = KeyCode.RightArrow, keyNegative = KeyCode.LeftArrow },
                new Axis { axisName = "Vertical", keyPositive = KeyCode.UpArrow, keyNegative = KeyCode.DownArrow },
                new Axis { axisName = "Jump", keyPositive = KeyCode.Space, keyGamepadAndroid = KeyCode.JoystickButton0 },
                new Axis { axisName = "LsX" }
            };
            GuiPanel("JumpButton", canvas).AddComponent<Button>().buttonName = "Jump";
            // The joystick sits at (200, 200) in canvas space.
            GuiPanel("Joystick", canvas).AddComponent<Joystick>().transform.position = new Vector3(200, 200, 0);
            input.swipeMain = GuiPanel("Swipe", canvas).AddComponent<Swipe>();

            var human = Make("Human").AddComponent<Human>();
            human.gameObject.AddComponent<Rigidbody>();
            human.gameObject.AddComponent<Collider>();
            human.head = Make("Head", human.gameObject).transform;
            human.head.localPosition = new Vector3(0, 1.6f, 0);
            var hand = Make("Hand", human.gameObject);
            hand.transform.localPosition = new Vector3(0.4f, 1.2f, 0.5f);
            // The hand is a kinematic trigger at (0.4, 1.2, 0.5) under Human. The box at (0.5, 1,
            // 1.5) is a separate root, so "trigger enter Human/Hand Box" can bring the two into
            // contact.
            hand.AddComponent<Rigidbody>().isKinematic = true;
            hand.AddComponent<Collider>().isTrigger = true;
            human.hand = hand.AddComponent<HumanHand>();
            // Highlight is a root object, not a child of the hand, so its path is just
            // "Highlight".
            human.hand.highlight = Make("Highlight");
            var box = Make("Box");
            box.tag = "Box";
            box.transform.position = new Vector3(0.5f, 1, 1.5f);
            box.AddComponent<Rigidbody>();
            box.AddComponent<Collider>();
            Make("Ball").AddComponent<Collider>();

            var car = Make("Car");
            car.AddComponent<Rigidbody>();
            car.AddComponent<Car>().centerOfMass = new Vector3(0, -0.5f, 0);
            car.AddComponent<VehicleController>();
            var boat = Make("Boat");
            boat.AddComponent<Rigidbody>();
            boat.AddComponent<Boat>();
            var bike = Make("Motorbike");
            bike.AddComponent<Motorbike_Controller>();
            Make("Wheel", bike).AddComponent<RotateAroundLocal>();
            Make("Sphere").AddComponent<SphereController>();
            var obstacles = Make("ObstacleController").AddComponent<ObstacleController>();
            // Adds three children, SpawnPoint0 to SpawnPoint2, each also listed in spawnPoints.
            for (int i = 0; i < 3; i++) obstacles.spawnPoints.Add(Make("SpawnPoint" + i, obstacles.gameObject));

            var ragdoll = Make("Ragdoll");
            var bone = ragdoll;
            Rigidbody previous = null;
            // Each bone is made under the previous one, giving Ragdoll/Hips/Spine/Head. Every bone
            // after the first gets a CharacterJoint to the body before it, so Spine joins Hips and
            // Head joins Spine, while Hips has none.
            foreach (string name in new[] { "Hips", "Spine", "Head" })
            {
                bone = Make(name, bone);
                var body = bone.AddComponent<Rigidbody>();
                bone.AddComponent<Collider>();
                if (previous != null) bone.AddComponent<CharacterJoint>().connectedBody = previous;
                previous = body;
            }
            // The inner Make runs first and creates a Rider root, then an inactive Vel under it at
            // the path Rider/Vel.
            var vel = Make("Vel", Make("Rider"), false);
            vel.AddComponent<Rigidbody>();
            ragdoll.AddComponent<Remover>().vel = vel;
        }
    }
}
