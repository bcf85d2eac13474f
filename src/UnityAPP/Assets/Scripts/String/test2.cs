using UnityEngine;
using UnityEngine.UI;

public class test2 : MonoBehaviour
{
    // Start is called before the first frame update
    void Start()
    {
        // Logs the background music object's name once at start.
        Debug.Log(GameObject.Find("背景音乐").name);
    }
}
