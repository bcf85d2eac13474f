/*
 * Adds each frame's scaled delta time to System_Data.Time, so a timeScale of 0 stops the count.
 */
using UnityEngine;

public class TimeRecord : MonoBehaviour
{
    private System_Data Data;
    void Start()
    {
        Data = this.GetComponent<System_Data>();
    }

    void Update()
    {
        Data.Time += Time.deltaTime * 1;
    }
}
