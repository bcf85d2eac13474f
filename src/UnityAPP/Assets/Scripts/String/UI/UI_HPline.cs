using UnityEngine;
using UnityEngine.UI;

public class UI_HPline : MonoBehaviour
{
    private Slider Xuetiao;
    private Hero_Data Data;
    // Start is called before the first frame update
    void Start()
    {
        Xuetiao = this.GetComponent<Slider>();
        Data = GameObject.Find("Hero").GetComponent<Hero_Data>();
    }

    private void Update()
    {
        // Bar value is the HP fraction, e.g. 30 of 100 gives 0.3.
        Xuetiao.value = Data.HP/Data.MaxHP;
    }
}
