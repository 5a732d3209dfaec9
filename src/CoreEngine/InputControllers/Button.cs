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

        public void OnPointerUp(PointerEventData data)
        {
            InputController.SetAxisValue(buttonName, 0);
        }

        public void OnPointerDown(PointerEventData data)
        {
            InputController.SetAxisValue(buttonName, 1);
        }
    }
}
