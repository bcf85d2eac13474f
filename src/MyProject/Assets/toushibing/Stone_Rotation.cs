/*
 * Spins the object about local forward at RotSpeed degrees per second while CanRot is true.
 */
using UnityEngine;

public class Stone_Rotation : MonoBehaviour
{
    public bool CanRot = true;
    public float RotSpeed = 180;

    void Update()
    {
        if (CanRot)
            transform.Rotate(Vector3.forward * RotSpeed * Time.deltaTime);
    }

    
}
