using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

namespace CoreEngine.InputControllers {
    /// <summary>
    /// Swipe controller class. Need to be attached to on-screen panel.
    /// </summary>
    [RequireComponent(typeof(Image))]
    public class Swipe : MonoBehaviour, IPointerDownHandler, IPointerUpHandler {
        /// <summary>
        /// Horizontal and Vertical movements normalized by its magnitude.
        /// </summary>
        public Vector3 delta;

        /// <summary>
        /// Is user swiping.
        /// </summary>
        bool dragging;

        Image img;
        Vector3 currPos;
        Vector3 lastPos;
        Vector3 centerPos;

        /// <summary>
        /// -1 means no press has been recorded yet. Otherwise it holds the pointer id, which Update
        /// matches with the fingerId of a touch in Input.touches.
        /// </summary>
        int pId = -1;

        private void Awake() {
            img = GetComponent<Image>();
        }


        private void OnEnable(){
            dragging = false;
            delta = Vector3.zero;
        }
        private void OnDisable(){
            dragging = false;
        }

        public void OnPointerDown(PointerEventData data) {
            dragging = true;
            pId = data.pointerId;
            centerPos = data.position;
            lastPos = data.position;
        }


        public void OnPointerUp(PointerEventData data) {
            dragging = false;
        }

        /// <summary>
        /// Calculate the direction.
        /// </summary>
        private void Update() {
            if (!dragging) {
                delta = Vector3.zero;
                return;
            }

            // Touches are only read while the pressing finger is down.
            int i = System.Array.FindIndex(Input.touches, t => t.fingerId == pId);
            if (i != -1 && pId != -1) {

                // The direction runs from the previous frame's touch position to the current one.
                // No movement normalizes to a zero vector.
                centerPos = lastPos;
                lastPos = Input.touches[i].position;

                delta = new Vector3(Input.touches[i].position.x - centerPos.x, Input.touches[i].position.y - centerPos.y, 0).normalized;

            }

        }
    }
}
