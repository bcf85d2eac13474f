/*
 * Animates the main menu. Start fades in the title at 0.5 s and the three buttons at 1, 1.5 and 2
 * s, each through its own coroutine. HideButton fades all four out and deactivates each one a
 * second later.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class Main_ButtonShow : MonoBehaviour
{
    public GameObject Button1;
    public GameObject Button2;
    public GameObject Button3;
    public GameObject Topic;

    void Start()
    {
        StartCoroutine(ButtonIO(Topic, 0.5f, true));
        StartCoroutine(ButtonIO(Button1, 1, true));
        StartCoroutine(ButtonIO(Button2, 1.5f, true));
        StartCoroutine(ButtonIO(Button3, 2, true));
    }

    public void HideButton()
    {
        Button1.GetComponent<Animator>().Play("淡出");
        StartCoroutine(Set_active(Button1, 1, false));
        Button2.GetComponent<Animator>().Play("淡出");
        StartCoroutine(Set_active(Button2, 1, false));
        Button3.GetComponent<Animator>().Play("淡出");
        StartCoroutine(Set_active(Button3, 1, false));
        Topic.GetComponent<Animator>().Play("淡出");
        StartCoroutine(Set_active(Topic, 1, false));
    }

    private IEnumerator ButtonIO(GameObject Button, float time,bool IO)
    {
        yield return new WaitForSeconds(time);
        // When IO is true the object fades in. When false it fades out and is deactivated one
        // second later, the same as HideButton does.
        if(IO) 
        {
            Button.GetComponent<Animator>().Play("淡入");
        }
        else
        {
            Button.GetComponent<Animator>().Play("淡出");
            StartCoroutine(Set_active(Button, 1, false));
        }
    }

    private IEnumerator Set_active(GameObject Button, float time, bool active)
    {
        yield return new WaitForSeconds(time);
        Button.SetActive(active);
    }
}
