/*
 * Counts the displayed score toward System_Data.Score, starting from the saved score.
 */
using UnityEngine;
using UnityEngine.UI;

public class UI_ImfShow : MonoBehaviour
{
    private System_Data Data;
    private Text Score_Text;
    private float Score;

    void Start()
    {
        Data=this.GetComponent<System_Data>();
        Score_Text = this.transform.Find("静态界面").Find("分数").Find("分数_Text").GetComponent<Text>();
        Score = PlayerPrefs.GetFloat("Score", 0);
    }

    void Update()
    {
        Score_Text.text = "" +(int)Score;
        // Within 5 of the target it snaps. Below the target by more than 100 it climbs 300 per
        // second, otherwise 50; above the target it falls 200 per second. Example: shown 0, target
        // 500 climbs fast until 400, then slowly.
        if (Score < Data.Score-5)
        {
            if (Score < Data.Score - 100)
            {
                Score += 300 * Time.deltaTime;
            }
            else
            {
                Score += 50 * Time.deltaTime;
            }
        }
        else if (Score > Data.Score+5)
        {
            Score -= 200 * Time.deltaTime;
        }
        else
        {
            Score = Data.Score;
        }
    }
}
