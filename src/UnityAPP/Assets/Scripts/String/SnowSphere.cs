/*
 * Grows the object's scale and Rigidbody mass while it moves sideways, starting from the values it
 * has at Start.
 */
using UnityEngine;

public class SnowSphere : MonoBehaviour
{
    public float Speed = 0.1f;
    public float MassSpeed = 0.2f;
    private Rigidbody rigid;

    private float Ori_x;
    private float Ori_y;
    private float Ori_z;
    private float New_x;
    private float New_y;
    private float New_z;

    private float Ori_Mass;
    private float New_Mass;

    void Start()
    {
        rigid = this.GetComponent<Rigidbody>();

        Ori_x = this.transform.localScale.x;
        Ori_y = this.transform.localScale.y;
        Ori_z = this.transform.localScale.z;
        New_x = Ori_x;
        New_y = Ori_y;
        New_z = Ori_z;
        New_Mass = Ori_Mass = rigid.mass;
    }

    void Update()
    {
        // Only x velocity is checked, so a fall alone does not grow it. Each axis grows by Speed
        // per second (0.1 by default), and mass grows by MassSpeed per second (0.2 by default).
        if (Mathf.Abs(rigid.velocity.x) > 0.1)
        {
            New_x += Speed * Time.deltaTime;
            New_y += Speed * Time.deltaTime;
            New_z += Speed * Time.deltaTime;
            New_Mass += MassSpeed*Time.deltaTime;
            this.transform.localScale = new Vector3(New_x, New_y, New_z);
            rigid.mass = New_Mass;
        }
    }
}
