/*
 * When the hero enters this trigger, it shows the black screen and fades it in. One second later
 * it saves score and time through the UI's Initialization and loads scene SceneNum.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class SceneChange : MonoBehaviour
{
    public int SceneNum;


    private void OnTriggerEnter(Collider other)
    {
        if (other.CompareTag("Hero"))
        {
            GameObject BlackScreen = GameObject.Find("UI").transform.Find("黑屏界面").Find("黑屏").gameObject;
            BlackScreen.SetActive(true);
            BlackScreen.GetComponent<BlackScreen>().App();
            Invoke("Load", 1);
        }
    }

    private void Load()
    {
         GameObject.Find("UI").GetComponent<Initialization>().Upload();
         // Going to scene 19 swaps the normal track for the boss track, but only if the music
         // object is found.
         if (SceneNum == 19&& GameObject.Find("背景音乐")) { 
            GameObject.Find("背景音乐").GetComponent<MusicController>().Stop_Normal();
            GameObject.Find("背景音乐").GetComponent<MusicController>().Play_BOSS();
         }
         SceneManager.LoadScene(this.SceneNum);
    }
}
