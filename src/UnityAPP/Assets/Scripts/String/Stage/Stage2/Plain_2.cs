/*
 * Runs Education once, when the hero first reaches Trigger's x. If no victory is saved, the text
 * fades in, plays its fade-out animation at 9 seconds and is hidden at 10, while Button plays its
 * own animation.
 */
using UnityEngine;
using UnityEngine.UI;

public class Plain_2 : MonoBehaviour
{
    public GameObject Trigger;
    public GameObject Button;
    public GameObject Text;

    private GameObject Hero;
    private bool HasTrigger;

    private void Start()
    {
        Hero = GameObject.Find("Hero");
    }

    void Update()
    {
        if (!HasTrigger && Hero.transform.position.x >= Trigger.transform.position.x)
        {
            HasTrigger = true;
            Education();
        }
    }

    private void Education()
    {
        // Victory defaults to 0, so a fresh save shows the text.
        if (PlayerPrefs.GetInt("Victory", 0) == 0)
        {
            Text.SetActive(true);
            Text.GetComponent<Animator>().Play("淡入");
            Invoke("TextDis", 9);
            Invoke("TextFalse", 10);
            Button.GetComponent<Animator>().Play("踢石头教程");
        }
    }

    private void TextDis()
    {
        Text.GetComponent<Animator>().Play("淡出");
    }

    private void TextFalse()
    {
        Text.SetActive(false);
    }
}
