/*
 * Calls Turn_on on the Switch's Switch1 once, on the first frame the watched Enemy's HP is zero or
 * below. Hastrigger stops it from repeating.
 */
using UnityEngine;

public class Cave3 : MonoBehaviour
{
    public GameObject Switch;
    public GameObject Enemy;

    private Enemy_Data Data;
    private bool Hastrigger;

    private void Start()
    {
        Data = Enemy.GetComponent<Enemy_Data>();
    }

    void Update()
    {
        if (!Hastrigger && Data.HP <= 0)
        {
            Hastrigger = true;
            Switch.GetComponent<Switch1>().Turn_on();
        }
    }
}
