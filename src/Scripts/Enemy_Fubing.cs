/*
 * Adds a leaping attack. From idle or walk with the cooldown full and the hero within JumpDis, it
 * either picks one of three attacks at close range or leaps toward the hero from farther away. A
 * leap's hit lands after JumpDamageDelay with down1. Hits that do not knock down cost HP without
 * knockback while it leaps.
 */
using UnityEngine;
public class Enemy_Fubing : Enemy_Basic
{
    public float JumpDis=5f;//攻击范围
    public float JumpUpForce=300f;//跳跃力
    public float JumpForwardForce=300f;//跳跃力
    public float JumpDamageDelay=1f;//跳跃攻击1伤害延迟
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
    new void Attack()
    {
        if(Data.AniState!=(int)AniStates.idle && Data.AniState!=(int)AniStates.walk)
            return;
        if(AttackCount<AttackInterim ||Data.CanAttack==false)
            return;
        // JumpDis bounds the whole attack, and AttackDis splits it. With JumpDis 5 and AttackDis
        // 1.4, a hero 1 away gets a random attack, one 3 away gets a full leap, and one 6 away
        // gets nothing.
        if(Mathf.Abs(DisWithHero.x)<=JumpDis)
        {
            ChangeDir();
            // The cooldown, IsAttack and recovery timer are set before the choice, so every branch
            // shares them.
            AttackCount=0f;
            IsAttack=true;
            Invoke("IsAttackRecover",Data.AttackStay);
            if(Mathf.Abs(DisWithHero.x)<=Data.AttackDis)
            {
                // Range(1,4) returns 1, 2 or 3, each about a third of the time, so the close leap
                // is as likely as each plain attack.
                int rand=Random.Range(1,4);
                if(rand==1)
                {
                    Data.AniState=(int)AniStates.attack1;
                    StartCoroutine(Damage(Data.Damage,DamageDelay,Data.AtForce_1,(int)DamageDowns.noDown,Data.AniState));
                }
                else if(rand==2)
                {
                    Data.AniState=(int)AniStates.attack2;
                    StartCoroutine(Damage(Data.Damage,DamageDelay,Data.AtForce_1,(int)DamageDowns.noDown,Data.AniState));
                }
                else
                {
                    Data.AniState=(int)AniStates.attack3;
                    int dir;
                    // Any FaceDir above 0 counts as facing +x, matching AutoJump.
                    if(FaceDir>0)
                        dir=1;
                    else dir=-1;
                    GetComponent<Rigidbody>().AddForce(Vector3.up*JumpUpForce);
                    // Half the forward push of the far leap: with the default 300, the close leap
                    // pushes 150 and the far leap 300.
                    GetComponent<Rigidbody>().AddForce(Vector3.right*JumpForwardForce*dir*0.5f);
                    StartCoroutine(Damage(Data.Damage,JumpDamageDelay,Data.AtForce_1,(int)DamageDowns.down1,Data.AniState));
                }
            }
            else
            {
                Data.AniState=(int)AniStates.attack3;
                int dir;
                if(FaceDir>0)
                    dir=1;
                else dir=-1;
                GetComponent<Rigidbody>().AddForce(Vector3.up*JumpUpForce);
                GetComponent<Rigidbody>().AddForce(Vector3.right*JumpForwardForce*dir);
                StartCoroutine(Damage(Data.Damage,JumpDamageDelay,Data.AtForce_1,(int)DamageDowns.down1,Data.AniState));
            }
        }
    }
    /// <summary>
    /// noDown and down1 hits during attack3 cost HP without knockback or state change. Other states
    /// get injure, and larger Down values knock the enemy down as in the base class.
    /// </summary>
    new public void Hurt(float damage,int Damage_dir,float Force,int Down)
    {
        if(Data.IsProtected==true)
            return;
        //受击判定
        Data.HP-=damage;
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
            if(Down==(int)DamageDowns.noDown || Down==(int)DamageDowns.down1)
            {
                if(Data.AniState!=(int)AniStates.attack3)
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
