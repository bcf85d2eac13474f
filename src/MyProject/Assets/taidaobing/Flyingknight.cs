/*
 * Spins the thrown knife about its forward axis, two full turns per second.
 */
using UnityEngine;

public class Flyingknight : MonoBehaviour
{
    void Update()
    {
        transform.Rotate(Vector3.forward * -720 * Time.deltaTime);
    }
}
