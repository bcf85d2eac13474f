/*
 * Drives a melee enemy. Each frame it measures the offset to the object named Hero, switches
 * between detection and chase ranges, and checks for floor under LandPos. Once the hero is found,
 * it walks toward the hero, jumps at walls and starts attacks. Behaviour is expressed through
 * Enemy_Data.AniState and the IsAttack, HasJump and IsProtected flags, which Invoke timers reset.
 * The attack cooldown counts physics steps, and damage lands after a delay only if the attack
 * state is unchanged. Hurt applies damage, knockback, knockdown or death, and adds score to the
 * UI's System_Data.
 */
using System.Collections;
using UnityEngine;
using System.Collections.Generic;
public class Enemy_Basic : MonoBehaviour
{
    protected Enemy_Data Data;
    protected GameObject HitPos;
    protected GameObject LandPos;
    protected GameObject Hero;
    protected Vector3 DisWithHero;
    /// <summary>
    /// Set from the start of an attack until IsAttackRecover runs AttackStay seconds later. Run
    /// stops moving the enemy while it is set.
    /// </summary>
    protected bool IsAttack=false;

    /// <summary>
    /// ChangeDir acts only on the values 1 and 0, flipping between them with a 180 degree turn. The
    /// starting value must therefore be 0 or 1 and match the model's initial facing.
    /// </summary>
    public int FaceDir;
    /// <summary>
    /// Set by FloatDetect when no Floor-layer collider lies within 0.3 below LandPos. While set, it
    /// blocks AutoJump.
    /// </summary>
    private bool IsFloat;
    /// <summary>
    /// Blocks another wall jump until IsJumpRecover clears it JumpInterim seconds later, whether or
    /// not the enemy has landed.
    /// </summary>
    private bool HasJump;
    public GameObject Audio_Jump;
    public GameObject Audio_Land;
    public GameObject Audio_SwordHit1;
    public GameObject Audio_SwordHit2;
    public GameObject Audio_SwordHit3;
    public GameObject Audio_SwordHit4;
    /// <summary>
    /// Counts physics steps since the last attack. Attack resets it to 0 and needs it to reach
    /// AttackInterim again.
    /// </summary>
    protected float AttackCount;
    protected float AttackInterim;
    protected float DetectDisX;
    protected float DetectDisY;
    protected float DamageDelay=0.5f;
    // Start is called before the first frame update
    void Start()
    {
        Hero=GameObject.Find("Hero");
        Data=GetComponent<Enemy_Data>();
        HitPos=transform.Find("HitPos").gameObject;
        LandPos=transform.Find("LandPos").gameObject;
        // For example, 3 seconds becomes 150 steps. This holds only while the fixed timestep is
        // 0.02 seconds; any other timestep changes the real cooldown.
        AttackInterim=Data.AttackInterim*50;//50是一秒，转换统一单位
        // Starting full lets the first attack happen as soon as the hero is in range.
        AttackCount=AttackInterim;
        DetectDisX=Data.DetectDisX;
        DetectDisY=Data.DetectDisY;
    }

    void FixedUpdate()
    {
        // The counter stops one past the limit, at 151 for 150, so it never grows without bound.
        if(AttackCount<=AttackInterim)
            AttackCount+=1;
    }
    // Update is called once per frame
    void Update()
    {
        // A dead enemy runs no more logic; only the pending des timer and physics still act on it.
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
    /// <summary>
    /// Uses hysteresis: the smaller DetectDisX/Y box triggers detection, and the larger _2 box must
    /// be left to lose the hero. With the defaults, that is 8 by 1.5 to find and 12 by 7.5 to lose.
    /// </summary>
    protected void SetDis()
    {
        //求主角和兵的距离
        DisWithHero=Hero.transform.position-transform.position;
        //如果发现主角，改变判定距离
        if(Data.HasFindHero==false && Mathf.Abs(DisWithHero.x)<DetectDisX && Mathf.Abs(DisWithHero.y)<DetectDisY)
        {
            Data.HasFindHero=true;
            DetectDisX=Data.DetectDisX_2;
            DetectDisY=Data.DetectDisY_2;
            // Returning here keeps the loss test from running on the same frame, before the wider
            // ranges take effect.
            return;
        }
        if(Data.HasFindHero==true && (Mathf.Abs(DisWithHero.x)>DetectDisX || Mathf.Abs(DisWithHero.y)>DetectDisY))
        {
            Data.HasFindHero=false;
            DetectDisX=Data.DetectDisX;
            DetectDisY=Data.DetectDisY;
            // Losing the hero forces idle even mid-attack, so chase and attack states end at once.
            Data.AniState=(int)AniStates.idle;
        }
    }
    /// <summary>
    /// Moves only in idle, walk or jump state, and only while farther than AttackDis horizontally.
    /// Walk drops back to idle when movement is blocked or the hero is in range; other states are
    /// left untouched.
    /// </summary>
    protected void Run()
    {
        if(Data.CanMove==false || IsAttack==true)
        {
            if(Data.AniState==(int)AniStates.walk)
                Data.AniState=(int)AniStates.idle;
            return;
        }
        //如果主角和兵的水平距离大于最大攻击距离，则兵向主角趋近
        if(Data.AniState==(int)AniStates.idle || Data.AniState==(int)AniStates.walk || Data.AniState==(int)AniStates.jump)
        {
            if(Mathf.Abs(DisWithHero.x)>Data.AttackDis)
            {
                //改变兵的朝向
                ChangeDir();
                // Relies on the local forward axis pointing toward the hero after ChangeDir's
                // turn, and closes the gap at MoveSpeed units per second.
                transform.Translate(Vector3.forward*Data.MoveSpeed*Time.deltaTime,Space.Self);
                if(Data.AniState==(int)AniStates.idle)
                    Data.AniState=(int)AniStates.walk;
                if(Data.CanJump==true)
                    AutoJump();
            }
            else
            {
                if(Data.AniState==(int)AniStates.walk)
                    Data.AniState=(int)AniStates.idle;
            }
        }
    }
    /// <summary>
    /// Jumps only while walking and grounded with no jump cooldown pending. It also needs a
    /// 1.5-long ray from LandPos in the facing direction to hit something tagged Wall.
    /// </summary>
    protected void AutoJump()
    {
        if(Data.CanJump==false || Data.AniState!=(int)AniStates.walk || HasJump==true || IsFloat==true)
            return;
        int dir;
        if(FaceDir>0)
            dir=1;
        else dir=-1;
        RaycastHit hit;
        bool IsHit=Physics.Raycast(LandPos.transform.position,Vector3.right*dir,out hit,1.5f);
        //发现障碍物 则小兵跳跃
        if(IsHit==true)
        {
            if(hit.transform.gameObject.CompareTag("Wall"))
            {
                HasJump=true;
                Invoke("IsJumpRecover",Data.JumpInterim);
                // Applied once with the default force mode, so the velocity change is JumpForce
                // times the fixed step over mass. For example, 300 × 0.02 / 1 gives 6 units per
                // second.
                GetComponent<Rigidbody>().AddForce(Vector3.up*Data.JumpForce);
            }
        }
    }
    /// <summary>
    /// Starts an attack only from idle or walk, with the cooldown full, CanAttack set and the hero
    /// within AttackDis horizontally. It picks attack1 or attack2 at even odds.
    /// </summary>
    protected void Attack()
    {
        if(Data.AniState!=(int)AniStates.idle && Data.AniState!=(int)AniStates.walk)
            return;
        if(AttackCount<AttackInterim ||Data.CanAttack==false)
            return;
        if(Mathf.Abs(DisWithHero.x)<=Data.AttackDis)
        {
            ChangeDir();
            if(Random.Range(1,3)==1)
                Data.AniState=(int)AniStates.attack1;
            else Data.AniState=(int)AniStates.attack2;
            AttackCount=0f;
            IsAttack=true;
            Invoke("IsAttackRecover",Data.AttackStay);
            // Passing the new AniState lets Damage drop the hit if the enemy is hurt or changes
            // state during DamageDelay.
            StartCoroutine(Damage(Data.Damage,DamageDelay,Data.AtForce_1,(int)DamageDowns.noDown,Data.AniState));
        }
    }
    /// <summary>
    /// Ignored while IsProtected is set. Because it is not virtual, the derived classes' hidden
    /// Hurt methods run only when called through their own type.
    /// </summary>
    public void Hurt(float damage,int Damage_dir,float Force,int Down)
    {
        if(Data.IsProtected==true)
            return;
        Data.HP-=damage;
        if(Data.HP<=0)
        {
            GetComponent<Rigidbody>().AddForce(Vector3.right*Force*Damage_dir);
            // Dying also makes the enemy protected and dead, moves it to layer 11 and schedules
            // des after 3 seconds. A killing blow still applies knockback.
            Data.AniState=(int)AniStates.lie1;//死亡状态
            Data.IsProtected=true;
            //不要碰撞盒 和音乐
            Invoke("des",3);
            gameObject.layer=11;
            Data.IsDead=true;
            // The object named UI must exist with System_Data. Score and NewScore both grow by
            // Data.Score on each kill.
            GameObject.Find("UI").GetComponent<System_Data>().Score+=Data.Score;
            GameObject.Find("UI").GetComponent<System_Data>().NewScore+=Data.Score;
        }
        else
        {
            //倒地判定
            if(Down==(int)DamageDowns.noDown)
            {
                GetComponent<Rigidbody>().AddForce(Vector3.right*Force*Damage_dir);
                // Consecutive light hits alternate the state: injure becomes injure_added, and
                // injure_added or any other state becomes injure.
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
                // Stands up after 2 seconds only if still in lie1. Protection lasts to 2.3
                // seconds, ending 0.3 seconds after the stand-up.
                StartCoroutine(StateChange((int)AniStates.standUp,2,Data.AniState));
                Data.IsProtected=true;
                Invoke("IsLieRecover",2.3f);
            }
        }
    }
    /// <summary>
    /// Turns only when the hero is on the other side. At DisWithHero.x exactly 0, the facing is
    /// kept.
    /// </summary>
    protected void ChangeDir()
    {
        if(DisWithHero.x<0 && FaceDir==1)
        {
            transform.Rotate(Vector3.up*180);
            FaceDir=0;
            return;
        }
        if(DisWithHero.x>0 && FaceDir==0)
        {
            transform.Rotate(Vector3.up*180);
            FaceDir=1;
        }
    }
    /// <summary>
    /// Reached by name through Invoke, as are the three recover methods below, so renaming any of
    /// them silently stops its timer.
    /// </summary>
    protected void des()
    {
        Destroy(this.gameObject);
    }
    protected void IsAttackRecover()
    {
        IsAttack=false;
    }
    protected void IsJumpRecover()
    {
        HasJump=false;
    }
    protected void IsLieRecover()
    {
        Data.IsProtected=false;
    }
    /// <summary>
    /// Casts 0.3 down from LandPos. A Floor-layer hit means grounded and ends a jump with a landing
    /// sound. Any other hit, or none, means airborne and turns idle or walk into jump with a jump
    /// sound.
    /// </summary>
    protected void FloatDetect()
    {
        //检测前方有没有陆地
        RaycastHit hit;
        bool IsHit=Physics.Raycast(LandPos.transform.position,Vector3.down,out hit,0.3f);
        if(IsHit==true)
        {
            if(hit.transform.gameObject.layer==(int)Layers.Floor)
            {
                IsFloat=false;
                if(Data.AniState==(int)AniStates.jump)
                {
                    Data.AniState=(int)AniStates.idle;
                    Instantiate(Audio_Land,transform.position,transform.rotation);
                }
            }
            else
            {
                IsFloat=true;
                if(Data.AniState==(int)AniStates.idle || Data.AniState==(int)AniStates.walk)
                {
                    Data.AniState=(int)AniStates.jump;
                    Instantiate(Audio_Jump,transform.position,transform.rotation);
                }
            }
        }
        else
        {
                IsFloat=true;
            if(Data.AniState==(int)AniStates.idle || Data.AniState==(int)AniStates.walk)
            {
                Data.AniState=(int)AniStates.jump;
                Instantiate(Audio_Jump,transform.position,transform.rotation);
            }
        }
    }
    /// <summary>
    /// After time seconds, it hits only if AniState still equals PreState, or PreState is -1. Then
    /// every Hero-tagged collider within DamageDis of HitPos is hurt.
    /// </summary>
    protected IEnumerator Damage(float damage, float time,float Force,int Down,int PreState)
    {
        yield return new WaitForSeconds(time);//等待一定时间再造成伤害
        if(Data.AniState==PreState || PreState==-1)
        {
            Collider[] colliders=Physics.OverlapSphere(HitPos.transform.position,Data.DamageDis);//判定攻击范围
            foreach(Collider enemy in colliders)
            {
                if(enemy.tag=="Hero")//对主角造成伤害
                {
                    // The roll, lie and dead flags are read from the object named Hero, not from
                    // the collider that was hit.
                    bool IsRoll=Hero.GetComponent<Hero_Data>().IsRoll;
                    bool IsLie=Hero.GetComponent<Hero_Data>().IsLie;
                    bool IsDead=Hero.GetComponent<Hero_Data>().IsDead;
                    if(IsRoll==true || IsLie==true || IsDead==true)
                        continue;
                    //攻击来自左边还是右边
                    int Damage_dir;
                    // The sign tells the hero which side the blow came from: the hero at x 5 and
                    // the enemy at x 4 gives 1.
                    if(enemy.transform.position.x-transform.position.x>0)
                        Damage_dir=1;
                    else Damage_dir=-1;
                    enemy.GetComponent<Hero_Control>().Hurt(damage,Damage_dir,Data.AtForce_1,Down);
                    // Range(1,5) returns 1 to 4, giving one hit sound per Hero collider struck.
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
                }
            }
        }
    }
    /// <summary>
    /// Sets targetState after time seconds unless AniState has moved away from PreState. The
    /// default -1 skips that check.
    /// </summary>
    protected IEnumerator StateChange(int targetState,float time,int PreState=-1)
    {
        yield return new WaitForSeconds(time);
        if(Data.AniState==PreState || PreState==-1)
            Data.AniState=targetState;
    }
}
