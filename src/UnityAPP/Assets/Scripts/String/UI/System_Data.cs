/*
 * Holds the score, the NewScore that restarts subtract, the elapsed time and the scene number.
 */
using UnityEngine;

public class System_Data : MonoBehaviour
{
    public float NewScore;
    public float Score;

    public float Time;

    public int SceneNum;
}
