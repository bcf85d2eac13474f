/*
 * Adds a shield to Enemy_Basic. A hit from the side the enemy faces costs half damage and causes
 * no knockback or state change, though it can still kill. Update repeats the base loop.
 */
using UnityEngine;
public class Enemy_Dunbing : Enemy_Basic
{
    public bool ShieldProtect;//是否盾防
    // Update is called once per frame
    void Update()
    {
        if(Data.IsDead==true)
            return;
        SetDis();
        FloatDetect();
        if(Data.HasFindHero==true)
        {
            Run();
            Attack();
        }
    }
    new public void Hurt(float damage,int Damage_dir,float Force,int Down)
    {
        if(Data.IsProtected==true)
            return;
        //受击判定
        if(Damage_dir==1 && FaceDir==0 || Damage_dir==-1 && FaceDir==1)
            ShieldProtect=true;
        else ShieldProtect=false;
        if(ShieldProtect==true)
            Data.HP-=damage*0.5f;
        else Data.HP-=damage;
        if(Data.HP<=0)
        {
            GetComponent<Rigidbody>().AddForce(Vector3.right*Force*Damage_dir);
            Data.AniState=(int)AniStates.lie1;//死亡状态
            Data.IsProtected=true;
            //不要碰撞盒 和音乐
            Invoke("des",3);
            gameObject.layer=11;
            Data.IsDead=true;
            GameObject.Find("UI").GetComponent<System_Data>().Score+=Data.Score;
            GameObject.Find("UI").GetComponent<System_Data>().NewScore+=Data.Score;
        }
        else
        {
            //倒地判定
            if(ShieldProtect==true || Down==(int)DamageDowns.noDown || Down==(int)DamageDowns.down1)
            {
                if(ShieldProtect==false)
                {
                    GetComponent<Rigidbody>().AddForce(Vector3.right*Force*Damage_dir);
                    if(Data.AniState==(int)AniStates.injure)
                    {
                        Data.AniState=(int)AniStates.injure_added;
                    }
                    else Data.AniState=(int)AniStates.injure;
                }
            }
            else
            {
                GetComponent<Rigidbody>().AddForce(Vector3.right*Force*Damage_dir);
                Data.AniState=(int)AniStates.lie1;
                StartCoroutine(StateChange((int)AniStates.standUp,2,Data.AniState));
                Data.IsProtected=true;
                Invoke("IsLieRecover",2.3f);
            }
        }
    }
}
