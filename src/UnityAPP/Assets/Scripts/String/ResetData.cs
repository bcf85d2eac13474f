/*
 * Pressing O clears the saved score, time, scene number and victory flag in PlayerPrefs. It also
 * zeroes this object's System_Data score and time if it has one.
 */
using UnityEngine;

public class ResetData : MonoBehaviour
{
    void Update()
    {
        if (Input.GetKeyDown(KeyCode.O))
        {
            if (this.GetComponent<System_Data>())
            {
                this.GetComponent<System_Data>().Score = 0;
                this.GetComponent<System_Data>().Time = 0;
            }
            PlayerPrefs.SetFloat("Score", 0);
            PlayerPrefs.SetFloat("Time", 0);
            PlayerPrefs.SetInt("SceneNum", 0);
            PlayerPrefs.SetInt("Victory", 0);
        }
    }
}
