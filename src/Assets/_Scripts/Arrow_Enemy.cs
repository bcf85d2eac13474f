/*
 * Flies a projectile straight along its own forward axis after aiming it once at Target, tilted by
 * OffsetAngle. A Floor-layer trigger destroys it. A Hero that is not lying, rolling or dead takes
 * a Hurt call with a side sign, and the arrow then spawns one of four hit sounds and destroys
 * itself.
 */
using UnityEngine;
public class Arrow_Enemy : MonoBehaviour
{
    public float speed=8;
    public float damage;
    public float force;
    public float OffsetAngle;//角度偏移
    public GameObject Target;
    public GameObject Audio_SwordHit1;
    public GameObject Audio_SwordHit2;
    public GameObject Audio_SwordHit3;
    public GameObject Audio_SwordHit4;
    void Start()
    {
        // Target must be assigned before Start runs. The aim is fixed here and is never updated,
        // so the arrow keeps its first heading.
        transform.LookAt(Target.transform);
        Rotate();
    }
    void Rotate()
    {
        // Pitches about the local x axis, so an OffsetAngle of 10 or -10 spreads arrows up or down
        // around the aim line.
        transform.Rotate(Vector3.right*OffsetAngle,Space.Self);
    }
    void Update()
    {
        transform.Translate(Vector3.forward*speed*Time.deltaTime);
    }
    void OnTriggerEnter(Collider other)
    {
        if(other.gameObject.layer==(int)Layers.Floor)
        {
            Destroy(this.gameObject);
        }
        if(other.CompareTag("Hero"))
        {
            if(other.GetComponent<Hero_Data>().IsLie==true)
                return;
            if(other.GetComponent<Hero_Data>().IsRoll==true)
                return;
            if(other.GetComponent<Hero_Data>().IsDead==true)
                return;
            int Damage_dir;
            // With the hero at x 3 and the arrow at x 1, the difference is 2, so the sign is 1. An
            // equal x gives -1.
            if(other.transform.position.x-transform.position.x>0)
                Damage_dir=1;
            else Damage_dir=-1;
            other.GetComponent<Hero_Control>().Hurt(damage,Damage_dir,force,0);
            // The integer Range excludes 5, so each of cases 1 to 4 has even odds.
            switch(Random.Range(1,5))
            {
                case 1:
                    Instantiate(Audio_SwordHit1,transform.position,transform.rotation);
                break;
                case 2:
                    Instantiate(Audio_SwordHit2,transform.position,transform.rotation);
                break;
                case 3:
                    Instantiate(Audio_SwordHit3,transform.position,transform.rotation);
                break;
                case 4:
                    Instantiate(Audio_SwordHit4,transform.position,transform.rotation);
                break;
            }
            Destroy(this.gameObject);
            return;
        }
    }
}
