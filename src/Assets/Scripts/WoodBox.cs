/*
 * A breakable box, once damage drops HP to zero, plays its Break animation and sound, disables
 * colliders and destroys itself after three seconds.
 */
using UnityEngine;

public class WoodBox : MonoBehaviour
{
    public float HP = 50f;
    public bool IsBreak;
    public GameObject Audio_Break;



    public void Hurt(float damage)
    { 
        if (HP <= 0) { return; }              //已经死亡就不理会
        HP -= damage;
        if(HP <= 0)
        {
            //自身特效效果
            GetComponent<Animator>().Play("Break");
            Collider[] colliders = transform.Find("Collider").gameObject.GetComponents<Collider>();
            int index = 0;
            foreach(Collider c in colliders)
            {
                // Only the first five colliders on the Collider child are disabled; any beyond
                // that stay active until the box is destroyed.
                if (index++ < 5)
                {
                    c.enabled = false;
                }
            }
            Invoke("Des", 3);
            Instantiate(Audio_Break, transform.position, transform.rotation);
            IsBreak = true;
        }
    }

    private void Des()
    {
        GameObject.Destroy(gameObject);
    }
}
