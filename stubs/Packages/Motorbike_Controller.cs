// Stand-in for the motorbike physics controller (not its code): only the speed that the wheels read,
// set from outside (the host's `set`).
using UnityEngine;

public class Motorbike_Controller : MonoBehaviour
{
    public float currentSpeed;
}
