/*
 * Spins this object about its local x axis at fifteen times the parent Motorbike_Controller's
 * currentSpeed in degrees per second, and the other way when isReverse is set.
 */
using UnityEngine;

public class RotateAroundLocal : MonoBehaviour {
    public float speed;
    public bool isReverse;
    Motorbike_Controller mc;

    private void Awake()
    {
            mc = GetComponentInParent<Motorbike_Controller>();
    }

    // Update is called once per frame
    void Update () {
            speed = mc.currentSpeed*15f;
            if (!isReverse)
            {
                gameObject.transform.Rotate(Vector3.right * speed * Time.deltaTime);
            }
            else
            {
                gameObject.transform.Rotate(Vector3.left * speed * Time.deltaTime);
            }

        }
}
