/*
 * Fills the victory score and time texts from the UI's System_Data on Start.
 */
using UnityEngine;
using UnityEngine.UI;

public class Vic_Imf : MonoBehaviour
{
    public GameObject Score;
    public GameObject Time;

    private Text Score_Text;
    private Text Time_Text;

    void Start()
    {
        Score_Text = Score.GetComponent<Text>();
        Time_Text = Time.GetComponent<Text>();
        CalcImf();
    }

    public void CalcImf()
    {
        int time = (int)GameObject.Find("UI").GetComponent<System_Data>().Time;
        // Whole seconds are split into minutes and seconds with unit labels; for example, 135
        // becomes 2 and 15.
        Time_Text.text=""+time/60+"分"+time%60+"秒";
        float score = GameObject.Find("UI").GetComponent<System_Data>().Score;
        Score_Text.text = "" + (int)score;
    }
}
