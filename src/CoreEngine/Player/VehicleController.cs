/*
 * Turns arrow keys into rotate and move calls on the Vehicle component on this object, once per
 * physics step.
 */
using UnityEngine;

namespace CoreEngine.Player {
    public class VehicleController : MonoBehaviour {

        Vehicle vehicle;

        private void Awake() {
            vehicle = GetComponent<Vehicle>();
        }
        private void FixedUpdate() {
            
            
            // Right wins over left when both are held, and up wins over down, but turning and
            // moving can happen in the same step.
            if (Input.GetKey(KeyCode.RightArrow))
                vehicle.Rotate(Vector3.up);
            else
            if (Input.GetKey(KeyCode.LeftArrow))
                vehicle.Rotate(Vector3.down);

            if (Input.GetKey(KeyCode.UpArrow))
                vehicle.Move(Vector3.forward);
            else
            if (Input.GetKey(KeyCode.DownArrow))
                vehicle.Move(-Vector3.forward);
        }
    }
}
