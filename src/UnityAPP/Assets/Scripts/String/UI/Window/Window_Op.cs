/*
 * Base class for in-game windows. Subclasses set Window in Start, and these methods open or close
 * it with or without animation, change the time scale, play a press sound, and save before loading
 * a scene.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;

public class Window_Op : MonoBehaviour
{
    protected GameObject Window;

    public GameObject Audio_Press;

    //打开窗口
    public void OpenWindow()
    {
        Window.SetActive(true);
    }

    public void OpenWindow_Ani()
    {
        Window.SetActive(true);
        Window.GetComponent<Animator>().Play("窗口出现");
    }

    //退出窗口
    public void CloseWindow()
    {
        Window.SetActive(false);
    }

    public void CloseWindow_Ani()
    {
        Window.GetComponent<Animator>().Play("窗口关闭");
        // Deactivation waits 0.5 s so the close animation can play.
        StartCoroutine(Set_active(0.5f, false));
    }

    public void ChangeScene(int target)
    {
        // Target 0 subtracts NewScore from the score and stops both music tracks before saving.
        // Any other target only saves and loads.
        if (target == 0)
        {
            GameObject.Find("UI").GetComponent<System_Data>().Score -= GameObject.Find("UI").GetComponent<System_Data>().NewScore;
            if (GameObject.Find("背景音乐"))
            {
                GameObject.Find("背景音乐").GetComponent<MusicController>().Stop_Normal();
                GameObject.Find("背景音乐").GetComponent<MusicController>().Stop_BOSS();
            }
        }
        GameObject.Find("UI").GetComponent<Initialization>().Upload();
        SceneManager.LoadScene(target);
    }

    public void ReStartScene()
    {
        // Restart subtracts NewScore before saving, then reloads the scene stored in
        // System_Data.SceneNum.
        GameObject.Find("UI").GetComponent<System_Data>().Score -= GameObject.Find("UI").GetComponent<System_Data>().NewScore;
        GameObject.Find("UI").GetComponent<Initialization>().Upload();
        SceneManager.LoadScene(GameObject.Find("UI").GetComponent<System_Data>().SceneNum);
    }

    public void Change_timescale(int scale)
    {
        Time.timeScale = scale;
    }

    public void PressAu()
    {
        Instantiate(Audio_Press, this.transform.position, this.transform.rotation);
    }

    private IEnumerator Set_active(float time,bool active)
    {
        yield return new WaitForSeconds(time);
        Window.SetActive(active);
    }

}
