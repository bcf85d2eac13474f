using UnityEngine;

public class Enemy_Story : MonoBehaviour
{
    public bool StoryRun;
    public int AppearType; //0：凭空出现，1:边击倒边出现（示例：天浪北城掩护队）
    private Enemy_Data Data;
    // Start is called before the first frame update
    void Start()
    {
        Data = GetComponent<Enemy_Data>();
    }

    // Update is called once per frame
    void Update()
    {
        // Finding the hero ends the scripted walk, and this class never sets StoryRun back to
        // true.
        if (Data.HasFindHero && StoryRun)
            StoryRun = false;
        // Type 1 walks forward while not protected. Type 0 never moves here.
        if (AppearType == 1 && StoryRun == true && !Data.IsProtected)
        {
            transform.Translate(Vector3.forward * Data.MoveSpeed * Time.deltaTime);
            if (Data.AniState == (int)AniStates.idle)
                Data.AniState = (int)AniStates.walk;
        }
    }
}
