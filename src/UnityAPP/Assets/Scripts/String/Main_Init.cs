using UnityEngine;

public class Main_Init : MonoBehaviour
{
    // Start is called before the first frame update
    void Start()
    {
        // Restores normal speed, since a pause set in another scene carries over.
        Time.timeScale = 1;
    }
}
