/*
 * Chooses by horizontal distance between a melee hit and a three-arrow volley. It ignores
 * knockback from noDown hits while performing attack1. Its Update runs the same find, chase and
 * attack loop as Enemy_Basic, but with its own hidden Attack; Hurt is hidden the same way.
 */
using System.Collections.Generic;
using System.Collections;
using UnityEngine;
public class Enemy_EliteGongbing : Enemy_Gongbing
{
    /// <summary>
    /// Redeclared because the base Update's Attack call binds to Enemy_Basic.Attack. Inside this
    /// class, the call binds to the hidden Attack below.
    /// </summary>
    void Update()
    {
        if(Data.IsDead==true)
            return;
        SetDis();
        FloatDetect();
        //主角进入攻击范围 则开始攻击
        if(Data.HasFindHero==true)
        {
            Run();
            Attack();
        }
    }
    /// <summary>
    /// Uses the same gates as the base attack. Within AttackDis, it melees inside CloseAttack_Dis
    /// and fires arrows otherwise. For example, with CloseAttack_Dis 2 and AttackDis 6, a hero 1.8
    /// away gets attack1 and one 4 away gets attack2.
    /// </summary>
    new void Attack()
    {
        if(Data.AniState!=(int)AniStates.idle && Data.AniState!=(int)AniStates.walk)
            return;
        if(AttackCount<AttackInterim ||Data.CanAttack==false)
            return;
        if(Mathf.Abs(DisWithHero.x)<=Data.AttackDis)
        {
            ChangeDir();
            if(Mathf.Abs(DisWithHero.x)<=CloseAttack_Dis)
            {
                Data.AniState=(int)AniStates.attack1;
                StartCoroutine(Damage(Data.Damage,DamageDelay,Data.AtForce_1,(int)DamageDowns.noDown,Data.AniState));
            }
            else
            {
                Data.AniState=(int)AniStates.attack2;
                StartCoroutine(LaunchArrow(DamageDelay,Data.AniState));
            }
            // The cooldown and IsAttack are set after either branch, so melee and arrows share one
            // cooldown.
            AttackCount=0f;
            IsAttack=true;
            Invoke("IsAttackRecover",Data.AttackStay);
        }
    }
    /// <summary>
    /// noDown hits during attack1 cost HP without knockback or state change. down1 hits always
    /// cause injure, and larger Down values knock the enemy down as in the base class.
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
            if(Down==(int)DamageDowns.noDown)
            {
                if(Data.AniState!=(int)AniStates.attack1)
                {
                    GetComponent<Rigidbody>().AddForce(Vector3.right*Force*Damage_dir);
                    if(Data.AniState==(int)AniStates.injure)
                    {
                        Data.AniState=(int)AniStates.injure_added;
                    }
                    else Data.AniState=(int)AniStates.injure;
                }
            }
            else if(Down==(int)DamageDowns.down1)
            {
                GetComponent<Rigidbody>().AddForce(Vector3.right*Force*Damage_dir);
                    if(Data.AniState==(int)AniStates.injure)
                    {
                        Data.AniState=(int)AniStates.injure_added;
                    }
                    else Data.AniState=(int)AniStates.injure;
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
    /// <summary>
    /// If the state is still PreState after time seconds, spawns three arrows at LaunchPos with
    /// OffsetAngle 0, 10 and -10. All are aimed at the hero's TargetPos child and carry Data.Damage
    /// and AtForce_2.
    /// </summary>
    protected IEnumerator LaunchArrow(float time,int PreState=-1)
    {
        yield return new WaitForSeconds(time);//等待一定时间再造成伤害
        if(Data.AniState==PreState || PreState==-1)
        {
            GameObject arrow=Instantiate(Arrow,LaunchPos.transform.position,LaunchPos.transform.rotation);
            arrow.GetComponent<Arrow_Enemy>().damage=Data.Damage;
            arrow.GetComponent<Arrow_Enemy>().force=Data.AtForce_2;
            // These fields are set right after Instantiate, before the arrow's Start runs and
            // reads Target to aim. Target must also be set before that first frame.
            arrow.GetComponent<Arrow_Enemy>().Target=Hero.transform.Find("TargetPos").gameObject;
            GameObject arrow1=Instantiate(Arrow,LaunchPos.transform.position,LaunchPos.transform.rotation);
            arrow1.GetComponent<Arrow_Enemy>().damage=Data.Damage;
            arrow1.GetComponent<Arrow_Enemy>().force=Data.AtForce_2;
            arrow1.GetComponent<Arrow_Enemy>().Target=Hero.transform.Find("TargetPos").gameObject;
            arrow1.GetComponent<Arrow_Enemy>().OffsetAngle=10;
            GameObject arrow2=Instantiate(Arrow,LaunchPos.transform.position,LaunchPos.transform.rotation);
            arrow2.GetComponent<Arrow_Enemy>().damage=Data.Damage;
            arrow2.GetComponent<Arrow_Enemy>().force=Data.AtForce_2;
            arrow2.GetComponent<Arrow_Enemy>().Target=Hero.transform.Find("TargetPos").gameObject;
            arrow2.GetComponent<Arrow_Enemy>().OffsetAngle=-10;
            // Hides the held arrow model, and Model_Arrow_appear, called by name, shows it again
            // after 2 seconds.
            Model_Arrow.SetActive(false);
            Invoke("Model_Arrow_appear",2);
        }
    }
    void Model_Arrow_appear()
    {
        Model_Arrow.SetActive(true);
    }
}
