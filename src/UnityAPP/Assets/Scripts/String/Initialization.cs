/*
 * Copies run data between this object's System_Data and PlayerPrefs. On Start it unpauses time,
 * stores the current scene number, then loads Score and Time; Upload writes Score and Time back.
 */
using UnityEngine;

public class Initialization : MonoBehaviour
{
    // Start is called before the first frame update
    void Start()
    {
        Time.timeScale = 1;
        RecordSceneNum();
        Download();
    }

    public void RecordSceneNum()
    {
        PlayerPrefs.SetInt("SceneNum", this.GetComponent<System_Data>().SceneNum);
    }

    public void Download()
    {
        // Missing keys read as 0, so a fresh save starts with score 0 and time 0.
        this.GetComponent<System_Data>().Score = PlayerPrefs.GetFloat("Score");
        this.GetComponent<System_Data>().Time = PlayerPrefs.GetFloat("Time");
    }

    public void Upload()
    {
        PlayerPrefs.SetFloat("Score", this.GetComponent<System_Data>().Score);
        PlayerPrefs.SetFloat("Time", this.GetComponent<System_Data>().Time);
    }
}
