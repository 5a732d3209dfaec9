/*
 * Moves this object half a unit along its local forward axis every frame, and once for each
 * inspector button press.
 */
using Sirenix.OdinInspector;
using UnityEngine;

public class SphereController : MonoBehaviour
{
    Rigidbody rb;

    [SerializeField]
    private int force;

    void Awake()
    {
    }


    [Button(Sirenix.OdinInspector.ButtonSizes.Medium)]
    void AddTorque()
    {
            transform.Translate(Vector3.forward * 0.5f);
    }

    void Update()
    {
            AddTorque();
    }

}
