using System;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

namespace CoreEngine.InputControllers {
    /// <summary>
    /// Contorller for drag stick. Needs to be attached in the drag controller on screen.
    /// </summary>
    [RequireComponent(typeof(Image))]
    public class Joystick : MonoBehaviour, IPointerDownHandler, IPointerUpHandler, IDragHandler {

        /// <summary>
        /// Name of horizontal axis. Change it if you need another axis.
        /// </summary>
        public string axisX = "Horizontal";
        /// <summary>
        /// Name of vertical axis. Change it if you need another axis.
        /// </summary>
        public string axisY = "Vertical"; 
        /// <summary>
        /// Range значения triggered by controller.
        /// </summary>
        public int range = 10;
        /// <summary>
        /// Value to normalize movements by absolute screen height.
        /// </summary>
        public bool rangeByScreenHeight = true;
        /// <summary>
        /// Send input signals from joystick on X axis.
        /// </summary>
        public bool useX = true;
        /// <summary>
        /// Send input signals from joystick on Y axis.
        /// </summary>
        public bool useY = true;

        /// <summary>
        /// Difference in coordinates of current position of Joystick and center position of it realtive to output range.
        /// </summary>
        public Vector3 delta;
        /// <summary>
        /// Is joystick recieves input signals.
        /// </summary>
        public bool dragging;
        private Image img;
        private Transform tr;
        public Vector3 currPos;

        public Vector3 startPos;

        private void Start () {
            img = GetComponent<Image>();
            tr = transform;
            // Drag offsets are measured from this rest position, captured once.
            startPos = tr.position;

            // Converts range from a percentage of screen size to pixels, multiplying before the
            // integer divide; for example, 10 with a 1080-pixel height gives 108.
            range = ((rangeByScreenHeight) ? Screen.height : Screen.width) * range / 100;
               
        }


        /// <summary>
        /// Setup joystick for use.
        /// </summary>
        private void OnEnable() {
            dragging = false;
            delta = Vector3.zero;
        }

        private void OnDisable() {
            dragging = false;
        }

        /// <summary>
        /// Fires when pointer pressed on controller area and grabbed it.
        /// </summary>
        /// <param name="data"></param>
        public void OnPointerDown(PointerEventData data) {
            dragging = true;
        }

        /// <summary>
        /// Fires when pointer released from controller.
        /// </summary>
        /// <param name="data"></param>
        public void OnPointerUp(PointerEventData data) {
            InputController.SetAxisValue(axisX, 0.0f);
            InputController.SetAxisValue(axisY, 0.0f);
            dragging = false;
        }

        /// <summary>
        /// Fires when pointer moves while grabbing the controller.
        /// </summary>
        /// <param name="data"></param>
        public void OnDrag(PointerEventData data) {
            dragging = true;

            currPos = Vector3.zero;


            int currPosX = 0;
            int currPosY = 0;

            if (useX) {

                    
                // Offset from the rest position in screen pixels, truncated to whole pixels.
                currPosX = (int)(data.position.x - startPos.x);
                currPosX = Mathf.Clamp(currPosX, -range, range);
                    
                    
                delta.x = currPosX;

            }

            if (useY) {
                currPosY = (int)(data.position.y - startPos.y);
                currPosY = Mathf.Clamp(currPosY, -range, range);
                delta.y = currPosY;
            }

            // With both axes active, the travel is limited to a circle. For example, (108,108) at
            // range 108 scales to about (76,76).
            if (useY && useX) {
                Vector2 temp = delta;
                temp /= range;
                if (temp.magnitude > 1) {
                    delta = temp.normalized * range;
                }
            }

            tr.position = startPos + delta;

            // Output is re-read from the actual stick position, giving -1..1 per axis. X comes out
            // negated (54 px right at range 108 gives -0.5), which Update undoes. Y is flipped
            // back so that up is positive.
            delta = startPos - transform.position;
            delta.y = -delta.y;
            delta /= range;
            
        }

        /// <summary>
        /// Update output signals to match Joystick position.s
        /// </summary>
        private void Update() {

            // Re-centres the stick every idle frame. The axes are zeroed only in OnPointerUp.
            if (!dragging) {
                delta = Vector3.zero;
                tr.position = startPos + delta;
                return;
            }
            if (useX) InputController.SetAxisValue(axisX, -delta.x);
            if (useY) InputController.SetAxisValue(axisY, delta.y);
        }

    }
}
