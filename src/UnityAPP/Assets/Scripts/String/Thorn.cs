/*
 * Deals Damage (1000 by default) to a Hero or Enemy that enters the trigger and spawns HitAudio at
 * the thorn. A hero is skipped when dead or lying; an enemy is skipped when protected.
 */
using UnityEngine;

public class Thorn : MonoBehaviour
{
    public float Damage=1000;
    public GameObject HitAudio;

    private void OnTriggerEnter(Collider other)
    {
        if (other.CompareTag("Hero") && !other.GetComponent<Hero_Data>().IsDead && !other.GetComponent<Hero_Data>().IsLie)
        {
            other.GetComponent<Hero_Control>().Hurt(Damage, 1, 0,0);
            Instantiate(HitAudio, this.transform.position, this.transform.rotation);
        }
        if (other.CompareTag("Enemy") && !other.GetComponent<Enemy_Data>().IsProtected)
        {
            // EnemyType picks the component that receives Hurt: types 1 and 2 share Enemy_Basic,
            // and types 3 to 6 use their own components. Any other value deals no damage, but the
            // hit sound still plays.
            switch (other.GetComponent<Enemy_Data>().EnemyType)
            {
                case 1:
                    other.GetComponent<Enemy_Basic>().Hurt(Damage, 1, 0, 0);
                    break;
                case 2:
                    other.GetComponent<Enemy_Basic>().Hurt(Damage, 1, 0, 0);
                    break;
                case 3:
                    other.GetComponent<Enemy_Gongbing>().Hurt(Damage, 1, 0, 0);
                    break;
                case 4:
                    other.GetComponent<Enemy_Fubing>().Hurt(Damage, 1, 0, 0);
                    break;
                case 5:
                    other.GetComponent<Enemy_Dunbing>().Hurt(Damage, 1, 0, 0);
                    break;
                case 6:
                    other.GetComponent<Enemy_Toushibing>().Hurt(Damage, 1, 0, 0);
                    break;
                default:
                    break;
            }
            
            Instantiate(HitAudio, this.transform.position, this.transform.rotation);
        }
    }
}
