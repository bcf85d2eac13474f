/*
 * Shows the hero's health as a trailing bar. It falls at 0.5 per second toward HP/MaxHP and jumps
 * straight up when health rises.
 */
using UnityEngine;
using UnityEngine.UI;

public class UI_HPline2 : MonoBehaviour
{
    private float Speed=0.5f;

    private Hero_Data Data;
    private Slider HPline;

    void Start()
    {
        Data = GameObject.Find("Hero").GetComponent<Hero_Data>();
        HPline=this.GetComponent<Slider>();
    }

    private void Update()
    {
        float Ori =Data.HP/Data.MaxHP;
        if (HPline.value > Ori)
        {
            HPline.value -= Speed*Time.deltaTime;
        }
        else
        {
            HPline.value = Ori;
        }
    }
}
