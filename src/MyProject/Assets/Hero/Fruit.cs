/*
 * Healing pickup: when a Hero-tagged collider enters the trigger, the hero's HP rises by this
 * fruit's HP, capped at MaxHP (90 of 100 plus 20 gives 100), a sound prefab spawns, Score is added
 * to the UI totals, and the fruit removes itself.
 */
using UnityEngine;

public class Fruit : MonoBehaviour
{
    public float HP = 20;
    public float Score = 50;
    public GameObject Audio;

    private void OnTriggerEnter(Collider other)
    {
        if (other.CompareTag("Hero"))
        {
            float HeroHP = other.GetComponent<Hero_Data>().HP;
            float HeroMaxHP = other.GetComponent<Hero_Data>().MaxHP;
            if (HeroHP + HP < HeroMaxHP)
            {
                other.GetComponent<Hero_Data>().HP += HP;
            }
            else
            {
                other.GetComponent<Hero_Data>().HP = HeroMaxHP;
            }
            Instantiate(Audio, transform.position, transform.rotation);
            GameObject.Find("UI").GetComponent<System_Data>().Score += Score;
            GameObject.Find("UI").GetComponent<System_Data>().NewScore += Score;
            Destroy(this.gameObject);
        }
    }
}
