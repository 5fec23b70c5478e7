/*
 * Spins the object by Axis degrees per second; the default Vector3.one turns one degree per second
 * about each axis.
 */
using UnityEngine;

public class Wheel : MonoBehaviour
{
    public Vector3 Axis = Vector3.one;

    private void Start()
    {
    }

    private void FixedUpdate()
    {
        transform.Rotate(Axis * Time.fixedDeltaTime);
    }
}
