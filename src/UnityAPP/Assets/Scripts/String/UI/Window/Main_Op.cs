/*
 * Handles the main menu buttons. NewGame asks for confirmation when a save exists, else starts
 * fresh. InitGame resets score and time and hides the menu; 1.5 s later StartGame fades to black
 * and, one second after that, loads scene 1 with normal music. Continue fades out and loads the
 * saved scene a second later.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;

public class Main_Op : MonoBehaviour
{
    public GameObject Audio_Press;

    public void NewGame()
    {
        // A stored SceneNum other than 0 counts as an existing save. Both the default value and
        // ResetData give 0.
        if (PlayerPrefs.GetInt("SceneNum", 0) != 0)
        {
            GameObject Window = GameObject.Find("主界面UI").transform.Find("窗口").Find("确认覆盖存档窗口").gameObject;
            Window.SetActive(true);
            Window.GetComponent<Animator>().Play("窗口出现");
        }
        else
        {
            InitGame();
        }
    }

    public void Continue()
    {
        // Does nothing when no save exists.
        if (PlayerPrefs.GetInt("SceneNum", 0) != 0)
        {
            int SceneNum = PlayerPrefs.GetInt("SceneNum");
            GameObject BlackScreen = GameObject.Find("主界面UI").transform.Find("黑屏").Find("黑屏").gameObject;
            BlackScreen.SetActive(true);
            BlackScreen.GetComponent<Animator>().Play("黑屏淡入");
            StartCoroutine(ChangeScene(1,SceneNum));
        }
    }

    public void ExitGame()
    {
        Application.Quit();
    }

    public void Audio()
    {
        Instantiate(Audio_Press, this.transform.position, this.transform.rotation);
    }

    public void Cover_Yes()
    {
        GameObject.Find("主界面UI").transform.Find("窗口").Find("确认覆盖存档窗口").gameObject.GetComponent<Animator>().Play("窗口关闭");
        InitGame();
    }

    public void Cover_No()
    {
        GameObject Window = GameObject.Find("主界面UI").transform.Find("窗口").Find("确认覆盖存档窗口").gameObject;
        Window.GetComponent<Animator>().Play("窗口关闭");
        // Deactivates the window after 0.5 s so the close animation can play first.
        StartCoroutine(Set_active(Window, 0.5f, false));
    }


    private void InitGame()
    {
        // Only score and time are cleared here. SceneNum is written again when a scene with
        // Initialization starts.
        PlayerPrefs.SetFloat("Score", 0);
        PlayerPrefs.SetFloat("Time", 0);
        GameObject.Find("主界面UI").GetComponent<Main_ButtonShow>().HideButton();
        GameObject.Find("Hero_Main").GetComponent<Animator>().Play("Stand");
        Invoke("StartGame", 1.5f);
    }

    private void StartGame()
    {
        GameObject BlackScreen = GameObject.Find("主界面UI").transform.Find("黑屏").Find("黑屏").gameObject;
        BlackScreen.SetActive(true);
        BlackScreen.GetComponent<Animator>().Play("黑屏淡入");
        Invoke("ChangeToFirstScene", 1);
    }

    void ChangeToFirstScene()
    {
        // Music starts only if the persistent music object is found.
        if (GameObject.Find("背景音乐"))
        {
            GameObject.Find("背景音乐").GetComponent<MusicController>().Play_Normal();
        }
        SceneManager.LoadScene(1);
    }


    private IEnumerator Set_active(GameObject Window, float time, bool active)
    {
        yield return new WaitForSeconds(time);
        Window.SetActive(active);
    }

    private IEnumerator ChangeScene(float time,int targetscene)
    {
        yield return new WaitForSeconds(time);
        if (GameObject.Find("背景音乐"))
        {
            // Scene 19 gets the boss track, matching SceneChange; every other scene gets the
            // normal track.
            if (targetscene == 19)
            {
                GameObject.Find("背景音乐").GetComponent<MusicController>().Play_BOSS();
            }
            else
            {
                GameObject.Find("背景音乐").GetComponent<MusicController>().Play_Normal();
            }
        }
        SceneManager.LoadScene(targetscene);
    }
}
