/*
 * Shows the victory screen after the BOSS dies. Once its HP is zero or below, Victory runs five
 * seconds later: it takes control from the hero, saves the Victory flag and fades in the screen's
 * parts on a timed schedule.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class Snowfield6 : MonoBehaviour
{
    public GameObject BOSS;
    public GameObject UI_VicItf;
    public GameObject BackGround;
    public GameObject Topic;
    public GameObject Score1;
    public GameObject Score2;
    public GameObject Time1;
    public GameObject Time2;
    public GameObject Button;

    private Enemy_Data Data;
    /// <summary>
    /// Once true, Update stops scheduling Victory, so Victory runs only once.
    /// </summary>
    public bool HasVic;

    public void Start()
    {
        Data = BOSS.GetComponent<Enemy_Data>();
    }

    void Update()
    {
        if (!HasVic && Data.HP <= 0)
        {
            HasVic = true;
            Invoke("Victory", 5);
        }
    }

    private void Victory()
    {
        GameObject.Find("Hero").GetComponent<Hero_Control>().CanControl = false;
        GameObject.Find("Hero").GetComponent<Hero_Data>().State = 0;
        PlayerPrefs.SetInt("Victory", 1);
        UI_VicItf.SetActive(true);
        // Each delay is measured from this call. The background starts at 0 s, Topic at 2, the
        // score texts at 4, the time texts at 5.5 and the button at 8.
        StartCoroutine(AniAppear(0,BackGround,"胜利黑屏淡入"));
        StartCoroutine(AniAppear(2, Topic, "文字淡入"));
        StartCoroutine(AniAppear(4, Score1, "文字淡入"));
        StartCoroutine(AniAppear(4, Score2, "文字淡入"));
        StartCoroutine(AniAppear(5.5f, Time1, "文字淡入"));
        StartCoroutine(AniAppear(5.5f, Time2, "文字淡入"));
        StartCoroutine(AniAppear(8, Button, "胜利退出按钮"));
    }

    private IEnumerator AniAppear(float time, GameObject obj,string aniname)
    {
        yield return new WaitForSeconds(time);
        obj.GetComponent<Animator>().Play(aniname);
    }
}
