/*
 * A breakable wooden object takes damage until HP reaches zero, then plays a break sound, makes
 * its children's rigidbodies non-kinematic so they fall apart, and destroys itself two seconds
 * later.
 */
using UnityEngine;

public class Wood : MonoBehaviour
{
    public float HP = 40f;
    public bool IsBreak;
    public GameObject Audio_Break;

    
    
    public void Hurt(float damage)
    {
        if (HP <= 0) { return; }              //已经死亡就不理会
        HP -= damage;
        if (HP <= 0)
        {
            //自身特效效果
            Instantiate(Audio_Break, transform.position, transform.rotation);
            IsBreak = true;
            foreach (Transform child in transform)
            {
                child.gameObject.GetComponent<Rigidbody>().isKinematic = false;
            }
            Invoke("Des", 2);

        }
    }
    private void Des()
    {
        GameObject.Destroy(gameObject);
    }


}
