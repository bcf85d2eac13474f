/*
 * Activates EnemyGroup1 or EnemyGroup2 the first time the hero's x position reaches Trigger1's or
 * Trigger2's x. The App flags make each group activate only once.
 */
using UnityEngine;

public class Cave1 : MonoBehaviour
{
    public GameObject EnemyGroup1;
    public GameObject EnemyGroup2;

    public GameObject Trigger1;
    public GameObject Trigger2;

    private GameObject Hero;

    private bool App1;
    private bool App2;

    private void Start()
    {
        // Looks up the object named Hero once; Update needs it to exist.
        Hero = GameObject.Find("Hero");
    }

    void Update()
    {
        if (!App1 && Hero.transform.position.x >= Trigger1.transform.position.x)
        {
            App1 = true;
            EnemyGroup1.SetActive(true);
        }
        if (!App2 && Hero.transform.position.x >= Trigger2.transform.position.x)
        {
            App2 = true;
            EnemyGroup2.SetActive(true);
        }
    }
}
