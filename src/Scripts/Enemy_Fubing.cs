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
        if(Data.AniState!=0 && Data.AniState!=1)
            return;
        if(AttackCount<AttackInterim ||Data.CanAttack==false)
            return;
        if(Mathf.Abs(DisWithHero.x)<=JumpDis)
        {
            ChangeDir();
            AttackCount=0f;
            IsAttack=true;
            Invoke("IsAttackRecover",Data.AttackStay);
            if(Mathf.Abs(DisWithHero.x)<=Data.AttackDis)
            {
                int rand=Random.Range(1,4);
                if(rand==1)
                {
                    Data.AniState=6;
                    StartCoroutine(Damage(Data.Damage,DamageDelay,Data.AtForce_1,0,Data.AniState));
                }
                else if(rand==2)
                {
                    Data.AniState=7;
                    StartCoroutine(Damage(Data.Damage,DamageDelay,Data.AtForce_1,0,Data.AniState));
                }
                else
                {
                    Data.AniState=8;
                    int dir;
                    if(FaceDir>0)
                        dir=1;
                    else dir=-1;
                    GetComponent<Rigidbody>().AddForce(Vector3.up*JumpUpForce);
                    GetComponent<Rigidbody>().AddForce(Vector3.right*JumpForwardForce*dir*0.5f);
                    StartCoroutine(Damage(Data.Damage,JumpDamageDelay,Data.AtForce_1,1,Data.AniState));
                }
            }
            else
            {
                Data.AniState=8;
                int dir;
                if(FaceDir>0)
                    dir=1;
                else dir=-1;
                GetComponent<Rigidbody>().AddForce(Vector3.up*JumpUpForce);
                GetComponent<Rigidbody>().AddForce(Vector3.right*JumpForwardForce*dir);
                StartCoroutine(Damage(Data.Damage,JumpDamageDelay,Data.AtForce_1,1,Data.AniState));
            }
        }
    }
    new public void Hurt(float damage,int Damage_dir,float Force,int Down)
    {
        if(Data.IsProtected==true)
            return;
        //受击判定
        Data.HP-=damage;
        if(Data.HP<=0)
        {
            GetComponent<Rigidbody>().AddForce(Vector3.right*Force*Damage_dir);
            Data.AniState=4;//死亡状态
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
            if(Down==0 || Down==1)
            {
                if(Data.AniState!=8)
                {
                    GetComponent<Rigidbody>().AddForce(Vector3.right*Force*Damage_dir);
                    if(Data.AniState==3)
                    {
                        Data.AniState=103;
                    }
                    else Data.AniState=3;
                }
            }
            else
            {
                GetComponent<Rigidbody>().AddForce(Vector3.right*Force*Damage_dir);
                Data.AniState=4;
                StartCoroutine(StateChange(5,2,Data.AniState));
                Data.IsProtected=true;
                Invoke("IsLieRecover",2.3f);
            }
        }
    }
}
