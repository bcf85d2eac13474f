/*
 * Thrown stone that faces its Target and gets one impulse of moveforce toward it in Start, then
 * reacts to trigger contacts until it first hits something. Touching a Floor-layer object not
 * tagged Toushi_Stone, or a hero who is not lying, rolling or dead, calls Hit. Hit retags the
 * stone ActiveStone, makes its collider solid, stops the model's spin and destroys it five seconds
 * later.
 */
using UnityEngine;

public class Stone_Enemy : MonoBehaviour
{
    public float damage;
    public float force;
    public GameObject Target;
    public GameObject Audio_Hit;


    private bool Hashit;
    public float moveforce = 1000;

    // Start is called before the first frame update
    void Start()
    {
        transform.LookAt(Target.transform);
        Vector3 dir = (Target.transform.position - transform.position).normalized;
        GetComponent<Rigidbody>().AddForce(dir * moveforce);
    }

    // Update is called once per frame
    void Update()
    {
    }

    private void Des()
    {
        Destroy(this.gameObject);
    }

    private void Hit()
    {
        Hashit = true;
        gameObject.tag = "ActiveStone";
        // Once the collider is no longer a trigger, the stone rests as a solid object, and Hashit
        // stops it from damaging anything again.
        GetComponent<SphereCollider>().isTrigger = false;
        transform.Find("Model").gameObject.GetComponent<Stone_Rotation>().CanRot = false;
        Invoke("Des", 5);
    }

    private void OnTriggerEnter(Collider other)
    {
        if (!Hashit)
        {
            if (other.gameObject.layer == (int)Layers.Floor && !other.CompareTag("Toushi_Stone"))
                Hit();
            if (other.CompareTag("Hero"))
            {
                bool IsLie = other.GetComponent<Hero_Data>().IsLie;
                bool IsRoll = other.GetComponent<Hero_Data>().IsRoll;
                bool IsDead = other.GetComponent<Hero_Data>().IsDead;
                if (IsLie == false && IsRoll == false && IsDead == false)
                {
                    int damage_dir = other.transform.position.x - transform.position.x > 0? 1: -1;
                    other.GetComponent<Hero_Control>().Hurt(damage, damage_dir, force, 0);
                    Instantiate(Audio_Hit, transform.position, transform.rotation);
                    Hit();
                }
            }
        }
    }

}
