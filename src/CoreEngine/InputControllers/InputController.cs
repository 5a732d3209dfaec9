/*
 * Keeps a static table of named input axes that on-screen buttons and game code read and write
 * through static methods. Each frame Update fills axes from the keyboard and, when useGamePad is
 * set, the gamepad, skipping any axis already written this frame through SetAxisValue. LateUpdate
 * then stores each value as prevVal and clears the written flag, which lets GetAxisDown and
 * GetAxisUp detect changes between frames. The static methods need Awake to have copied the
 * inspector's axes into the shared table first.
 */
using UnityEngine;

namespace CoreEngine.InputControllers
{
    public class InputController : MonoBehaviour
    {
        public Swipe swipeMain;
        public Swipe swipeSecondary;

        public bool useGamePad;
        public Axis[] axes;

        /// <summary>
        /// Shared by all static methods; each instance's Awake overwrites it, so the last to wake
        /// provides the table.
        /// </summary>
        private static Axis[] axisConfig;

        private void Awake()
        {
            axisConfig = axes;
        }

        /// <summary>
        /// Linear search returning the first axis whose name compares equal; on null the other
        /// methods log an error and return 0 or false.
        /// </summary>
        public static Axis GetAxis(string axisName)
        {
            foreach (var a in axisConfig)
            {
                if (a.axisName.CompareTo(axisName) == 0) return a;
            }

            return null;
        }

        /// <summary>
        /// Setting usedInCurrentFrame stops polling from replacing this value until LateUpdate
        /// clears the flag; if called after this object's Update in the same frame, the value
        /// simply overwrites the polled one.
        /// </summary>
        public static void SetAxisValue(string axisName, float val)
        {
            var axis = GetAxis(axisName);
            if (axis != null)
            {
                axis.val = val;
                axis.usedInCurrentFrame = true;
            }
            else
            {
                Debug.LogError("Axis <b>" + axisName + "</b> not found!");
            }
        }

        public static float GetAxisValue(string axisName)
        {
            var axis = GetAxis(axisName);
            if (axis != null)
            {
                return axis.val;
            }
            else
            {
                Debug.LogError("Axis <b>" + axisName + "</b> not found!");
                return 0;
            }
        }

        /// <summary>
        /// True only on the first frame the axis turns nonzero: prevVal 0 and val 1 gives true, and
        /// on the next frame prevVal 1 and val 1 gives false.
        /// </summary>
        public static bool GetAxisDown(string axisName)
        {
            var axis = GetAxis(axisName);
            if (axis != null)
            {
                if (axis.val != 0 && axis.prevVal == 0)
                {
                    return true;
                }
                else
                {
                    return false;
                }
            }
            else
            {
                Debug.LogError("Axis <b>" + axisName + "</b> not found!");
                return false;
            }
        }

        /// <summary>
        /// Mirror of GetAxisDown: true on the frame the value returns to 0 after being nonzero.
        /// </summary>
        public static bool GetAxisUp(string axisName)
        {
            var axis = GetAxis(axisName);
            if (axis != null)
            {
                if (axis.val == 0 && axis.prevVal != 0)
                {
                    return true;
                }
                else
                {
                    return false;
                }
            }
            else
            {
                Debug.LogError("Axis <b>" + axisName + "</b> not found!");
                return false;
            }
        }

        private void LateUpdate()
        {
            // Runs after all Update calls, so code reading during Update sees the previous frame's
            // final value in prevVal.
            UpdateValues();
        }

        private void Update()
        {
            // Keyboard runs first; a key it finds pressed flags the axis, so the gamepad pass
            // leaves that axis alone.
            UpdateKeyboard();
            if (useGamePad) UpdateGamepad();
        }

        private void UpdateKeyboard()
        {
            foreach (var axis in axisConfig)
            {
                if (!axis.usedInCurrentFrame)
                {
                    // The positive key wins when both keys are held.
                    if (Input.GetKey(axis.keyPositive))
                    {
                        axis.val = 1;
                        axis.usedInCurrentFrame = true;
                    }
                    else if (Input.GetKey(axis.keyNegative))
                    {
                        axis.val = -1f;
                        axis.usedInCurrentFrame = true;
                    }
                    else
                    {
                        // With no key the value is zeroed but not flagged, so the gamepad pass may
                        // still set it.
                        axis.val = 0;
                    }
                }
            }
        }

        private void UpdateGamepad()
        {
            foreach (var axis in axisConfig)
            {
                if (!axis.usedInCurrentFrame)
                {
                    if (Input.GetKey(axis.keyGamepadAndroid))
                    {
                        axis.val = 1;
                        axis.usedInCurrentFrame = true;
                    }
                    else if (Input.GetKey(axis.keyGamepadAndroid))
                    {
                        axis.val = -1f;
                        axis.usedInCurrentFrame = true;
                    }
                    else
                    {
                        // Named stick, d-pad and trigger axes take analog values from Unity's
                        // Input Manager axes, which must be defined or Input.GetAxis throws; any
                        // other axis stays 0.
                        axis.val = 0;
                        if (axis.axisName == "LsX") axis.val = Input.GetAxis("Horizontal");
                        else if (axis.axisName == "LsY") axis.val = Input.GetAxis("Vertical");
                        else if (axis.axisName == "RsX") axis.val = Input.GetAxis("Horizontal2");
                        else if (axis.axisName == "RsY") axis.val = Input.GetAxis("Vertical2");
                        else if (axis.axisName == "DpadX") axis.val = Input.GetAxis("Horizontal3");
                        else if (axis.axisName == "DpadY") axis.val = Input.GetAxis("Vertical3");
                        else if (axis.axisName == "LT") axis.val = Input.GetAxis("ButtonLT");
                        else if (axis.axisName == "RT") axis.val = Input.GetAxis("ButtonRT");
                    }
                }
            }
        }

        private void UpdateValues()
        {
            foreach (var axis in axisConfig)
            {
                // Records this frame's final value for next frame's edge checks and re-enables
                // polling for every axis.
                axis.prevVal = axis.val;
                axis.usedInCurrentFrame = false;
            }
        }
    }
}
