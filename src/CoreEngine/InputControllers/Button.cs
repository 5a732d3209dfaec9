using UnityEngine.EventSystems;

namespace CoreEngine.InputControllers
{
    /// <summary>
    /// Drives a named axis from pointer events: 1 while pressed, 0 on release. The name must exist
    /// in InputController's axes.
    /// </summary>
    public class Button : UnityEngine.MonoBehaviour, IPointerDownHandler, IPointerUpHandler
    {
        public string buttonName;

        bool pressed;

        public void OnPointerUp(PointerEventData data)
        {
            pressed = false;
            InputController.SetAxisValue(buttonName, 0);
        }

        public void OnPointerDown(PointerEventData data)
        {
            pressed = true;
            InputController.SetAxisValue(buttonName, 1);
        }

        /// <summary>
        /// Sets the axis again each frame while pressed, or keyboard polling would reset it.
        /// </summary>
        private void Update()
        {
            if (pressed) InputController.SetAxisValue(buttonName, 1);
        }
    }
}
