/*
 * Drives a boss health slider from the Enemy_Data found two parents up.
 */
using UnityEngine;
using UnityEngine.UI;

public class BOSS_HPline : MonoBehaviour
{
    public int Type;

    private Enemy_Data Data;
    private Slider Sdr;
    private float speed=0.3f;

    void Start()
    {
        Data = this.transform.parent.parent.gameObject.GetComponent<Enemy_Data>();
        Sdr= this.GetComponent<Slider>();
    }

    private void Update()
    {
        // Type 0 shows HP/MaxHP exactly. Type 1 only moves down, at 0.3 per second, until it
        // reaches that ratio, which makes a trailing bar.
        if (Type == 0)
        {
            Sdr.value = Data.HP / Data.MaxHP;
        }
        else if(Type==1)
        {
            if (Sdr.value > Data.HP / Data.MaxHP)
            {
                Sdr.value -= speed * Time.deltaTime;
            }
        }
    }
}
