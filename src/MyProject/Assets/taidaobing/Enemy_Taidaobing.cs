/*
 * Sword enemy. Once SetDis finds the hero inside the detection box, it walks toward the hero and
 * jumps over walls. It picks close, mid or long attacks by horizontal distance, and each kind
 * waits on its own counter, which FixedUpdate raises by one per step. Each attack sets
 * Data.AniState and starts delayed coroutines that check that state again before they act, so an
 * interruption cancels the pending hit, knife or lunge. Hurt applies damage and knockback, gives
 * super armour during some attacks, and below 40% HP starts a one-time Baoqi power-up that doubles
 * speed and shortens every interval.
 */
using UnityEngine;
using System.Collections;

public class Enemy_Taidaobing : MonoBehaviour
{
    //预制物
    public GameObject Flyingknight;
    public GameObject BaoqiEffect;
    public Material BaoqiMaterial;
    public GameObject Audio_Baoqi;
    public GameObject Audio_Jump;
    public GameObject Audio_Land;
    public GameObject Audio_SwordHit1;
    public GameObject Audio_SwordHit2;
    public GameObject Audio_SwordHit3;
    public GameObject Audio_SwordHit4;


    //敌人通用参数
    protected Enemy_Data Data;
    protected GameObject HitPos1;
    protected GameObject HitPos2;
    protected GameObject HitPos3;
    protected GameObject LaunchPos; //发射位置
    protected GameObject BaoqiPos; //爆气位置
    protected GameObject LandPos;
    protected GameObject Hero;
    protected Vector3 DisWithHero;
    protected bool IsAttack;
    public int FaceDir; //0：左, 1：右
    private bool IsFloat;        
    private bool HasJump;
    private bool HasBaoqi;

    /// <summary>
    /// Intervals are written in seconds and multiplied by 50 in Start, because the counters grow by
    /// one per FixedUpdate; at 50 steps per second, 1.5 s becomes 75 steps.
    /// </summary>
    protected float AttackInterim1 = 1.5f;
    protected float AttackInterim2 = 5.0f;
    protected float AttackInterim3 = 10.0f; 
    protected float BackJumpInterim = 10.0f;

    /// <summary>
    /// Counters start at zero, so once the hero is first noticed, each move waits its full
    /// interval.
    /// </summary>
    protected float AttackCount1 = 0;
    protected float AttackCount2 = 0;
    protected float AttackCount3 = 0;
    protected float BackJumpCount = 0;

    /// <summary>
    /// Horizontal distance bands: close up to 2, mid above 2 up to 4, long above 4 up to 7;
    /// BackJump needs the hero within 3.
    /// </summary>
    private float CloseAttackDis = 2.0f;
    private float MidAttackDis = 4.0f;
    private float LongAttackDis = 7.0f;
    private float BackJumpDis = 3.0f;

    protected float DetectDisX;
    protected float DetectDisY;

    //敌人自身参数

    private float NormalAttackDamage = 15;
    private float DoubleAttackDamage = 10;
    private float UpAttackDamage = 15;
    private float BadaoAttackDamage = 15;
    private float TujinAttackDamage = 20;
    private float FeidaoAttackDamage = 15;

    private float BaoqiDamage = 10;

    // Start is called before the first frame update
    void Start()
    {
        Hero = GameObject.Find("Hero");
        Data = GetComponent<Enemy_Data>();
        HitPos1 = transform.Find("HitPos1").gameObject;
        HitPos2 = transform.Find("HitPos2").gameObject;
        HitPos3 = transform.Find("HitPos3").gameObject;
        LaunchPos = transform.Find("LaunchPos").gameObject;
        BaoqiPos = transform.Find("BaoqiPos").gameObject;
        LandPos = transform.Find("LandPos").gameObject;
        // Converts the intervals to step counts once; Baoqi later scales these step values.
        AttackInterim1 *= 50;
        AttackInterim2 *= 50;
        AttackInterim3 *= 50;
        BackJumpInterim *= 50;
        DetectDisX = Data.DetectDisX;
        DetectDisY = Data.DetectDisY;
    }

    /// <summary>
    /// Counters advance only while the hero is found, and they stop one step past their interval
    /// (with 75 the counter halts at 76), so they stay bounded and a full counter stays ready.
    /// </summary>
    private void FixedUpdate()
    {
        if(Data.HasFindHero == true)
        {
            if (AttackCount1 <= AttackInterim1)
                AttackCount1 += 1;
            if (AttackCount2 <= AttackInterim2)
                AttackCount2 += 1;
            if (AttackCount3 <= AttackInterim3)
                AttackCount3 += 1;
            if(BackJumpCount <= BackJumpInterim)
                BackJumpCount += 1;
        } 
    }

    // Update is called once per frame
    void Update()
    {
        // A dead enemy skips everything, including SetDis, so HasFindHero keeps its last value.
        if (Data.IsDead)
            return;
        SetDis();
        FloatDetect();
        //行为选择
        if (Data.HasFindHero)
        {
            // Order matters: Run moves first, and then each attack requires idle or walk. Once one
            // attack sets an attack state, the later checks in the same frame are skipped, and
            // BackJump then sees an attack state and does nothing.
            Run();
            CloseAttack();
            MidAttack();
            LongAttack();
            BackJump();
        }
    }

    /// <summary>
    /// Detection uses two boxes. The hero is noticed when strictly inside DetectDisX/Y, and from
    /// then on is tracked against DetectDisX_2/Y_2. The enemy gives up only when the hero leaves
    /// that second box; it then restores the first box and drops to idle.
    /// </summary>
    protected void SetDis()
    {
        DisWithHero = Hero.transform.position - transform.position;
        if (Data.HasFindHero == false && (Mathf.Abs(DisWithHero.x) < DetectDisX && Mathf.Abs(DisWithHero.y) < DetectDisY))
        {
            Data.HasFindHero = true;
            DetectDisX = Data.DetectDisX_2;
            DetectDisY = Data.DetectDisY_2;
        }
        else if (Data.HasFindHero == true)
        {
            if (Mathf.Abs(DisWithHero.x) > DetectDisX || Mathf.Abs(DisWithHero.y) > DetectDisY)
            {
                Data.HasFindHero = false;
                DetectDisX = Data.DetectDisX;
                DetectDisY = Data.DetectDisY;
                Data.AniState = (int)AniStates.idle;
            }
        }
    }

    /// <summary>
    /// Walks only when CanMove is set, no attack is running, and the state is idle, walk or jump.
    /// It translates along local forward, which ChangeDir has just turned toward the hero. Within
    /// Data.AttackDis it stops, and walk falls back to idle.
    /// </summary>
    protected void Run()
    {
        if (Data.CanMove == true && IsAttack == false)
        {
            if (Data.AniState == (int)AniStates.idle || Data.AniState == (int)AniStates.walk || Data.AniState == (int)AniStates.jump)
            {
                if (Mathf.Abs(DisWithHero.x) > Data.AttackDis)
                {
                    ChangeDir();
                    transform.Translate(Vector3.forward * Data.MoveSpeed * Time.deltaTime, Space.Self);
                    if (Data.AniState == (int)AniStates.idle)
                        Data.AniState = (int)AniStates.walk;
                    if (Data.CanJump)
                        AutoJump();
                }
                else
                {
                    if (Data.AniState == (int)AniStates.walk)
                        Data.AniState = (int)AniStates.idle;
                }
            }
        }
        else
        {
            // When movement is blocked or an attack is running, a leftover walk state reverts to
            // idle.
            if(Data.AniState == (int)AniStates.walk)
                Data.AniState = (int)AniStates.idle;
        }
    }

    /// <summary>
    /// Jumps only while walking on the ground with no jump cooldown, and only when a 1.5-unit ray
    /// from LandPos toward FaceDir hits a Wall-tagged object. HasJump stays true until
    /// IsJumpRecover runs after Data.JumpInterim seconds.
    /// </summary>
    protected void AutoJump()
    {
        if (Data.CanJump == true && Data.AniState == (int)AniStates.walk && HasJump == false && IsFloat == false)
        {
            int dir = FaceDir > 0 ? 1 : -1;
            RaycastHit hit;
            bool Obstacle = Physics.Raycast(LandPos.transform.position, Vector3.right * dir, out hit, 1.5f);
            if (Obstacle && hit.transform.gameObject.CompareTag("Wall"))
            {
                HasJump = true;
                Invoke("IsJumpRecover", Data.JumpInterim);
                GetComponent<Rigidbody>().AddForce(Vector3.up * Data.JumpForce);
            }
        }
    }

    /// <summary>
    /// Retreat that is allowed even while injured. When its counter is full and the hero is within
    /// 3 units, the enemy turns to face the hero; multiplying by -1 then pushes it 400 away from
    /// the hero along x and 150 up.
    /// </summary>
    private void BackJump()
    {
        if (Data.AniState == (int)AniStates.idle || Data.AniState == (int)AniStates.walk || Data.AniState == (int)AniStates.injure
            || Data.AniState == (int)AniStates.injure_added)
        {
            if (BackJumpCount >= BackJumpInterim && Mathf.Abs(DisWithHero.x) <= BackJumpDis)
            {
                ChangeDir();
                int dir = FaceDir > 0 ? 1 : -1;
                GetComponent<Rigidbody>().AddForce(Vector3.right * 400 * dir * -1);
                GetComponent<Rigidbody>().AddForce(Vector3.up * 150);
                BackJumpCount = 0;
                // After leaping clear, the knife throw is made ready at once, and after Baoqi the
                // mid attacks are too, so a ranged strike can follow the retreat right away.
                if (HasBaoqi)
                    AttackCount2 = AttackInterim2;
                AttackCount3 = AttackInterim3;
            }

            
        }
    }

    /// <summary>
    /// One roll from 1 to 100 (the int Random.Range excludes its upper bound) picks the move. 1-30
    /// gives a single slash (attack1 or attack2, even odds). 31-50 gives a double slash that hits
    /// at 0.5 and 0.9 s. 51-70 gives an upward strike that knocks down. 71-100 gives one of two
    /// heavy slashes using the larger HitPos2 sphere.
    /// </summary>
    private void CloseAttack()
    {
        if (Data.CanAttack == true)
        {
            if (Data.AniState == (int)AniStates.idle || Data.AniState == (int)AniStates.walk)
            {
                if (AttackCount1 >= AttackInterim1 && Mathf.Abs(DisWithHero.x) <= CloseAttackDis)
                {
                    ChangeDir();
                    int rand = Random.Range(1, 101);
                    if(rand <= 30)
                    {
                        if (Random.Range(1, 3) == 1)
                            Data.AniState = (int)AniStates.attack1;
                        else
                            Data.AniState = (int)AniStates.attack2;
                        AttackCount1 = 0;
                        IsAttack = true;
                        // IsAttack blocks Run until IsAttackRecover runs after Data.AttackStay.
                        Invoke("IsAttackRecover", Data.AttackStay);
                        StartCoroutine(Damage((int)HitPosIndex.Attack1, NormalAttackDamage, 0.5f, Data.AtForce_1, (int)DamageDowns.noDown, Data.AniState));
                    }
                    else if(rand <= 50)
                    {
                        Data.AniState = (int)AniStates.attack3;
                        AttackCount1 = 0;
                        IsAttack = true;
                        Invoke("IsAttackRecover", Data.AttackStay);
                        StartCoroutine(Damage((int)HitPosIndex.Attack1, DoubleAttackDamage, 0.5f, Data.AtForce_1, (int)DamageDowns.noDown, Data.AniState));
                        StartCoroutine(Damage((int)HitPosIndex.Attack1, DoubleAttackDamage, 0.9f, Data.AtForce_1, (int)DamageDowns.noDown, Data.AniState));
                    }
                    else if(rand <= 70)
                    {
                        Data.AniState = (int)AniStates.attack4;
                        AttackCount1 = 0;
                        IsAttack = true;
                        Invoke("IsAttackRecover", Data.AttackStay);
                        StartCoroutine(Damage((int)HitPosIndex.Attack1, UpAttackDamage, 0.55f, Data.AtForce_1, (int)DamageDowns.down1, Data.AniState));
                    }
                    else
                    {
                        // attack8 hits at 0.5 s; attack9 hits later, at 1.2 s.
                        if (Random.Range(1, 3) == 1) //1号魔刀斩
                        {
                            Data.AniState = (int)AniStates.attack8;
                            AttackCount1 = 0;
                            StartCoroutine(Damage((int)HitPosIndex.Attack2, BadaoAttackDamage, 0.5f, Data.AtForce_1, (int)DamageDowns.noDown, Data.AniState));
                        }
                        else //2号魔刀斩
                        {
                            Data.AniState = (int)AniStates.attack9;
                            // Starting the counter at -50 makes the slower attack9 cost 50 extra
                            // steps; with AttackInterim1 at 75, the next close attack needs 125
                            // steps.
                            AttackCount1 = -50;
                            StartCoroutine(Damage((int)HitPosIndex.Attack2, BadaoAttackDamage, 1.2f, Data.AtForce_1, (int)DamageDowns.noDown, Data.AniState));
                        }
                        IsAttack = true;
                        Invoke("IsAttackRecover", Data.AttackStay);
                    }
                }
            }
        }
    }

    /// <summary>
    /// Used only when the hero is above 2 and up to 4 units away; Random.Range(1, 4) gives 1, 2 or
    /// 3 with equal chance. attack5 and attack6 are lunges: AddForce pushes forward before the
    /// knock-down hit lands (0.3 then 0.55 s for attack5, 0.9 then 1.2 s for attack6).
    /// </summary>
    private void MidAttack()
    {
        if (Data.CanAttack == true)
        {
            if (Data.AniState == (int)AniStates.idle || Data.AniState == (int)AniStates.walk)
            {
                if (AttackCount2 >= AttackInterim2 && Mathf.Abs(DisWithHero.x) > CloseAttackDis && Mathf.Abs(DisWithHero.x) <= MidAttackDis)
                {
                    ChangeDir();
                    int rand = Random.Range(1, 4);
                    if (rand == 1) //突刺（冲锋）
                    {
                        Data.AniState = (int)AniStates.attack5;
                        AttackCount2 = 0;
                        IsAttack = true;
                        Invoke("IsAttackRecover", Data.AttackStay);
                        StartCoroutine(AddForce(0.3f, Data.AniState));
                        StartCoroutine(Damage((int)HitPosIndex.Attack1, TujinAttackDamage, 0.55f, Data.AtForce_1, (int)DamageDowns.down1, Data.AniState));
                    }
                    else if (rand == 2) //突刺（追击）
                    {
                        Data.AniState = (int)AniStates.attack6;
                        AttackCount2 = 0;
                        IsAttack = true;
                        Invoke("IsAttackRecover", Data.AttackStay);
                        StartCoroutine(AddForce(0.9f, Data.AniState));
                        StartCoroutine(Damage((int)HitPosIndex.Attack1, TujinAttackDamage, 1.2f, Data.AtForce_1, (int)DamageDowns.down1, Data.AniState));
                    }
                    else //魔刀斩
                    {
                        Data.AniState = (int)AniStates.attack9;
                        AttackCount2 = 0;
                        IsAttack = true;
                        Invoke("IsAttackRecover", Data.AttackStay);
                        StartCoroutine(Damage((int)HitPosIndex.Attack2, BadaoAttackDamage, 1.2f, Data.AtForce_1, (int)DamageDowns.noDown, Data.AniState));
                    }
                }
            }
        }
    }

    /// <summary>
    /// Used when the hero is above 4 and up to 7 units away; attack7 throws a knife 0.5 s later if
    /// the state is still attack7.
    /// </summary>
    private void LongAttack()
    {
        if (Data.CanAttack == true)
        {
            if (Data.AniState == (int)AniStates.idle || Data.AniState == (int)AniStates.walk)
            {
                if (AttackCount3 >= AttackInterim3 && Mathf.Abs(DisWithHero.x) > MidAttackDis && Mathf.Abs(DisWithHero.x) <= LongAttackDis)
                {
                    ChangeDir();
                    Data.AniState = (int)AniStates.attack7;
                    AttackCount3 = 0;
                    IsAttack = true;
                    Invoke("IsAttackRecover", Data.AttackStay);
                    StartCoroutine(LaunchKnife(0.5f, Data.AniState));
                }
            }
        }
    }

    /// <summary>
    /// One-time power-up called from Hurt. Setting the baoqi state cancels pending hits from
    /// earlier attacks, and after 1.0 s it strikes around HitPos3 with a knockdown and shows its
    /// effects. Speed doubles and intervals shrink: AttackInterim1 75 to 56.25, AttackInterim2 250
    /// to 187.5, AttackInterim3 500 to 250, and BackJumpInterim 500 to 200 steps.
    /// </summary>
    private void Baoqi()
    {
        Data.AniState = (int)AniStates.baoqi;
        StartCoroutine(Damage((int)HitPosIndex.Baoqi, BaoqiDamage, 1.0f, Data.AtForce_1, (int)DamageDowns.down1, Data.AniState));
        StartCoroutine(BaoqiEff(1.0f, Data.AniState));
        HasBaoqi = true;
        Data.MoveSpeed *= 2;
        AttackInterim1 *= 0.75f;
        AttackInterim2 *= 0.75f;
        AttackInterim3 *= 0.5f;
        BackJumpInterim *= 0.4f;
    }

    /// <summary>
    /// Takes damage, a direction sign along world x, a knockback force and a Down kind. A protected
    /// enemy ignores the hit entirely; otherwise HP drops even when armour later blocks the
    /// stagger.
    /// </summary>
    public void Hurt(float damage, int Damage_dir, float Force, int Down)
    {
        if (Data.IsProtected == true)
            return;
        Data.HP -= damage;
        if (Data.HP <= 0)
        {
            // A fatal hit knocks the body back, lays it down, makes it immune, and adds Data.Score
            // to both Score and NewScore on the object named UI.
            GetComponent<Rigidbody>().AddForce(Vector3.right * Force * Damage_dir);
            Data.AniState = (int)AniStates.lie1;
            Data.IsProtected = true;
            gameObject.layer = 11; //11:NoCollision
            Data.IsDead = true;
            GameObject.Find("UI").GetComponent<System_Data>().Score += Data.Score;
            GameObject.Find("UI").GetComponent<System_Data>().NewScore += Data.Score;
        }
        else
        {
            // Baoqi runs before the reaction checks and sets the baoqi state, so the hit that
            // triggers it causes no knockback or stagger; with MaxHP 200, the first hit that
            // leaves HP below 80 starts it.
            if (!HasBaoqi && Data.HP < Data.MaxHP * 0.4f)
                Baoqi();
            // noDown hits are ignored during attack5, attack6, attack8, attack9 and baoqi;
            // otherwise they cause knockback and injure, or injure_added if the enemy is already
            // in injure.
            if (Down == (int)DamageDowns.noDown)
            {
                if (Data.AniState != (int)AniStates.attack8 && Data.AniState != (int)AniStates.attack9
                    && Data.AniState != (int)AniStates.attack5 && Data.AniState != (int)AniStates.attack6
                    && Data.AniState != (int)AniStates.baoqi)
                {
                    GetComponent<Rigidbody>().AddForce(Vector3.right * Force * Damage_dir);
                    if (Data.AniState == (int)AniStates.injure)
                        Data.AniState = (int)AniStates.injure_added;
                    else
                        Data.AniState = (int)AniStates.injure;
                }
            }
            else if (Down == (int)DamageDowns.down1)
            {
                // down1 hits are blocked only by the lunges and baoqi, so they can stagger the
                // heavy slashes.
                if (Data.AniState != (int)AniStates.attack5 && Data.AniState != (int)AniStates.attack6
                    && Data.AniState != (int)AniStates.baoqi)
                {
                    GetComponent<Rigidbody>().AddForce(Vector3.right * Force * Damage_dir);
                    if (Data.AniState == (int)AniStates.injure)
                        Data.AniState = (int)AniStates.injure_added;
                    else
                        Data.AniState = (int)AniStates.injure;
                }
            }
            else
            {               
                // Any other Down value knocks the enemy down unless it is in baoqi: lie1 lasts 2.0
                // s, then standUp follows if it is still lying, and damage stays blocked until
                // IsLieRecover runs at 2.3 s.
                if (Data.AniState != (int)AniStates.baoqi)
                {
                    GetComponent<Rigidbody>().AddForce(Vector3.right * Force * Damage_dir);
                    Data.AniState = (int)AniStates.lie1;
                    StartCoroutine(StateChange((int)AniStates.standUp, 2.0f, Data.AniState));
                    Data.IsProtected = true;
                    Invoke("IsLieRecover", 2.3f);
                }
            }
        }
    }

    /// <summary>
    /// Turns 180 degrees about y only when the hero is on the side FaceDir does not face; at equal
    /// x nothing changes. Pushes and ray directions elsewhere are worked out from FaceDir, so it
    /// has to match the model's real facing.
    /// </summary>
    protected void ChangeDir()
    {
        if(DisWithHero.x < 0 && FaceDir == 1)
        {
            transform.Rotate(Vector3.up * 180);
            FaceDir = 0;
        }
        else if(DisWithHero.x > 0 && FaceDir == 0)
        {
            transform.Rotate(Vector3.up * 180);
            FaceDir = 1;
        }
    }

    protected void des()
    {
        Destroy(this.gameObject);
    }

    /// <summary>
    /// These recovery methods are called by name through Invoke, so renaming one silently stops
    /// that recovery.
    /// </summary>
    protected void IsAttackRecover()
    {
        IsAttack = false;
    }

    protected void IsJumpRecover()
    {
        HasJump = false;
    }

    protected void IsLieRecover()
    {
        Data.IsProtected = false;
    }

    /// <summary>
    /// Ground check: a 0.30-unit ray down from LandPos counts as ground only if it hits the Floor
    /// layer. On landing, jump returns to idle with a landing sound. Leaving the ground turns idle
    /// or walk into jump with a jump sound, while attack and injure states keep playing in the air.
    /// </summary>
    protected void FloatDetect()
    {
        RaycastHit hit;
        bool IsFloor = Physics.Raycast(LandPos.transform.position, Vector3.down, out hit, 0.30f);
        if (IsFloor == true)
        {
            if (hit.transform.gameObject.layer == (int)Layers.Floor)
            {
                IsFloat = false;
                if (Data.AniState == (int)AniStates.jump)
                {
                    Data.AniState = (int)AniStates.idle;
                    Instantiate(Audio_Land, transform.position, transform.rotation);
                }
            }
            else
            {
                IsFloat = true;
                if (Data.AniState == (int)AniStates.idle || Data.AniState == (int)AniStates.walk)
                {
                    Data.AniState = (int)AniStates.jump;
                    Instantiate(Audio_Jump, transform.position, transform.rotation);
                }
            }
        }
        else
        {
            IsFloat = true;
            if (Data.AniState == (int)AniStates.idle || Data.AniState == (int)AniStates.walk)
            {
                Data.AniState = (int)AniStates.jump;
                Instantiate(Audio_Jump, transform.position, transform.rotation);
            }
        }
    }

    /// <summary>
    /// Waits time seconds, then hits only if AniState still equals PreState (or PreState is -1), so
    /// being hurt or changing state during the wind-up cancels the hit. HitPos picks the sphere:
    /// HitPos1 radius 1.0, HitPos2 radius 1.8, HitPos3 radius 1.2.
    /// </summary>
    protected IEnumerator Damage(int HitPos, float damage, float time, float Force, int Down, int PreState)
    {
        yield return new WaitForSeconds(time);
        if (Data.AniState == PreState || PreState == -1)
        {
            Collider[] hitColliders = null;
            switch (HitPos)
            {
                case (int)HitPosIndex.Attack1:
                    hitColliders = Physics.OverlapSphere(HitPos1.transform.position, 1.0f);
                    break;
                case (int)HitPosIndex.Attack2:
                    hitColliders = Physics.OverlapSphere(HitPos2.transform.position, 1.8f);
                    break;
                case (int)HitPosIndex.Baoqi:
                    hitColliders = Physics.OverlapSphere(HitPos3.transform.position, 1.2f);
                    break;
            }
            foreach (Collider col in hitColliders)
            {
                // Heroes that are rolling, lying or dead are skipped; each hit plays one of four
                // sounds at random (Random.Range(1, 5) gives 1 to 4).
                if (col.tag == "Hero")
                {
                    bool IsRoll = Hero.GetComponent<Hero_Data>().IsRoll;
                    bool IsLie = Hero.GetComponent<Hero_Data>().IsLie;
                    bool IsDead = Hero.GetComponent<Hero_Data>().IsDead;
                    if (IsRoll == false && IsLie == false && IsDead == false)
                    {
                        // Hero at x 5 and enemy at x 3 gives +1; equal x gives -1.
                        int damage_dir = col.transform.position.x - transform.position.x > 0? 1 : -1;
                        col.GetComponent<Hero_Control>().Hurt(damage, damage_dir, Data.AtForce_1, Down);
                        switch (Random.Range(1, 5))
                        {
                            case 1:
                                Instantiate(Audio_SwordHit1, transform.position, transform.rotation);
                                break;
                            case 2:
                                Instantiate(Audio_SwordHit2, transform.position, transform.rotation);
                                break;
                            case 3:
                                Instantiate(Audio_SwordHit3, transform.position, transform.rotation);
                                break;
                            case 4:
                                Instantiate(Audio_SwordHit4, transform.position, transform.rotation);
                                break;
                        }
                    }
                }
            }
        }
    }


    /// <summary>
    /// Spawns the Flyingknight prefab at LaunchPos and sets its Arrow_Enemy damage to
    /// FeidaoAttackDamage, its force to Data.AtForce_2, and its target to the hero's TargetPos
    /// child.
    /// </summary>
    private IEnumerator LaunchKnife(float time, int PreState = -1)
    {
        yield return new WaitForSeconds(time);
        if (Data.AniState == PreState || PreState == -1)
        {
            GameObject knife = Instantiate(Flyingknight, LaunchPos.transform.position, LaunchPos.transform.rotation);
            knife.GetComponent<Arrow_Enemy>().damage = FeidaoAttackDamage;
            knife.GetComponent<Arrow_Enemy>().force = Data.AtForce_2;
            knife.GetComponent<Arrow_Enemy>().Target = Hero.transform.Find("TargetPos").gameObject;
        }
    }

    /// <summary>
    /// If the enemy is still in baoqi after the delay, spawns the effect and sound at BaoqiPos and
    /// gives the model's Sword child BaoqiMaterial.
    /// </summary>
    private IEnumerator BaoqiEff(float time, int PreState = -1)
    {
        yield return new WaitForSeconds(time);
        if (Data.AniState == PreState || PreState == -1)
        {
            Instantiate(BaoqiEffect, BaoqiPos.transform.position, BaoqiPos.transform.rotation);
            Instantiate(Audio_Baoqi, BaoqiPos.transform.position, BaoqiPos.transform.rotation);
            transform.Find("Model").Find("Sword").gameObject.GetComponent<Renderer>().material = BaoqiMaterial;
        }
    }

    /// <summary>
    /// Lunge impulse of 500 along world x in FaceDir's direction, applied only if the lunge state
    /// survived the delay.
    /// </summary>
    private IEnumerator AddForce(float time, int PreState = -1)
    {
        yield return new WaitForSeconds(time);
        if (Data.AniState == PreState || PreState == -1)
        {
            int dir = FaceDir > 0 ? 1 : -1;
            GetComponent<Rigidbody>().AddForce(Vector3.right * 500 * dir);
        }
    }

    private IEnumerator StateChange(int targetState, float time, int PreState = -1)
    {
        yield return new WaitForSeconds(time);
        if(Data.AniState == PreState || PreState == -1) //PreState == -1时是不受限制的状态改变，否则若状态不符合则状态的改变进程会被后面的状态改变覆盖
        {
            Data.AniState = targetState;
        }
    }
}
