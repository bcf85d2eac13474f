/*
 * Drives a player character from keyboard keys and on-screen UI controls, using one shared integer
 * `Data.State` as the animation and action state that every method reads and writes. `Update`
 * first checks the ground with `FloatDetect`, then runs movement, roll, kick, jump and the two
 * charge-or-combo handlers in a fixed order, and finally clears the one-frame button flags.
 * Attacks set a state and start the `Damage` coroutine, which lands the hit after a delay only if
 * the state has not changed meanwhile. `FixedUpdate` counts down the stagger-protection value and
 * counts up the roll and kick cooldown ticks. `Hurt` is public and is also used for fall damage.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class Hero_Control : MonoBehaviour
{
    //音效预制体
    public GameObject Audio_Land;
    public GameObject Audio_SwordHit1;
    public GameObject Audio_SwordHit2;
    public GameObject Audio_SwordHit3;
    public GameObject Audio_SwordHit4;
    public GameObject Audio_KickHit1;
    public GameObject Audio_KickHit2;
    public GameObject Audio_HitWood1;
    public GameObject Audio_HitWood2;
    public GameObject Audio_FallHurt;
    /// <summary>
    /// While false, `Update` skips every input handler and the button-flag clearing. `FloatDetect`
    /// and `FixedUpdate` keep running. `Hurt` clears it on death.
    /// </summary>
    [HideInInspector] public bool CanControl = true;
    //相关挂载脚本
    private Hero_Data Data;
    //UI
    public Hero_ButtonControl2 Button_S_Attack;
    public Hero_ButtonControl2 Button_H_Attack;
    public Hero_ButtonControl3 Button_Jump;
    public Hero_ButtonControl3 Button_Roll;
    public Hero_ButtonControl3 Button_Kick;
    /// <summary>
    /// These UI references are public, but `Start` reassigns all six by searching the scene, so any
    /// value set in the Inspector is replaced.
    /// </summary>
    public Hero_JoyStickControl JoyStick;
    //Config_游戏相关
    private int FaceDir = 1;//0向左，1向右
    /// <summary>
    /// Seconds between starting an attack and testing for hits. Several attacks scale it, e.g. the
    /// kick waits 0.3 × 1.2 = 0.36 s.
    /// </summary>
    private float DamageDelay = 0.3f;
    private float S_AtInterim = 0.4f;
    private float H_AtInterim = 0.65f;
    /// <summary>
    /// Charge thresholds are in counter units. The counters grow by 100 per second while the button
    /// is held, so light charge shows state 19 after 0.2 s and fires at 80 (0.8 s). Heavy charge
    /// shows state 21 after 0.2 s and fires at 100 (1 s).
    /// </summary>
    private float S_ChargeStart = 20;
    private float S_ChargeMax = 80;
    private float H_ChargeStart = 20;
    private float H_ChargeMax = 100;
    /// <summary>
    /// Given in seconds here. `Start` converts it to FixedUpdate ticks.
    /// </summary>
    private float RollInterim = 0.83f;
    //打击位置
    private GameObject HitPos_1_S_At;
    private GameObject HitPos_2_H_At;
    private GameObject HitPos_3_S_Ch;
    private GameObject HitPos_4_H_Ch;
    private GameObject HitPos_5_Kick;
    //脚底射线位置
    private GameObject LandPos1;
    private GameObject LandPos2;
    private GameObject LandPos3;
    //下降高度相关
    private Vector3 FloatPos1;
    private Vector3 FloatPos2;
    private bool IsFloat;
    //状态Tag
    private bool HasAttack;
    private bool HasJump_2;
    /// <summary>
    /// Builds up from damage taken and drains in `FixedUpdate`. Once it reaches
    /// `Data.Max_DamageProtect`, a hit knocks the hero down instead of staggering them.
    /// </summary>
    private float DamageProtectCount;
    /// <summary>
    /// Charge counters. They reset to 0 on release, on reaching max, on rolling, on leaving the
    /// ground and on taking damage.
    /// </summary>
    private float S_ChargeCount;
    private float H_ChargeCount;
    private float RollCount;
    private float KickCount;
    /// <summary>
    /// Starts at 117, so the first roll writes 17. Each later roll alternates between the two
    /// values, so two rolls in a row never write the same state.
    /// </summary>
    private int LastRollState = 117;
    /// <summary>
    /// Also in seconds until `Start` multiplies it by 50.
    /// </summary>
    private float KickInterim = 1.2f;
    // Start is called before the first frame update
    void Start()
    {
        // `Data` holds all tunable values and the shared `State`. It must be on the same
        // GameObject.
        Data = GetComponent<Hero_Data>();
        //打击位置初始化
        HitPos_1_S_At = transform.Find("HitPos_1(S_At)").gameObject;
        HitPos_2_H_At = transform.Find("HitPos_2(H_At)").gameObject;
        HitPos_3_S_Ch = transform.Find("HitPos_3(S_Ch)").gameObject;
        HitPos_4_H_Ch = transform.Find("HitPos_4(H_Ch)").gameObject;
        HitPos_5_Kick = transform.Find("HitPos_5(Kick)").gameObject;
        //脚底射线位置
        LandPos1 = transform.Find("LandPos1").gameObject;
        LandPos2 = transform.Find("LandPos2").gameObject;
        LandPos3 = transform.Find("LandPos3").gameObject;
        //加载UI
        Button_S_Attack = GameObject.Find("UI").transform.Find("操作界面").Find("非移动操作").Find("轻攻击按钮").gameObject.GetComponent<Hero_ButtonControl2>();
        Button_H_Attack = GameObject.Find("UI").transform.Find("操作界面").Find("非移动操作").Find("重攻击按钮").gameObject.GetComponent<Hero_ButtonControl2>();
        Button_Jump = GameObject.Find("UI").transform.Find("操作界面").Find("非移动操作").Find("跳跃按钮").gameObject.GetComponent<Hero_ButtonControl3>();
        Button_Roll = GameObject.Find("UI").transform.Find("操作界面").Find("非移动操作").Find("闪避按钮").gameObject.GetComponent<Hero_ButtonControl3>();
        Button_Kick = GameObject.Find("UI").transform.Find("操作界面").Find("非移动操作").Find("踢按钮").gameObject.GetComponent<Hero_ButtonControl3>();
        JoyStick = GameObject.Find("UI").transform.Find("操作界面").Find("移动操作").Find("摇杆").gameObject.GetComponent<Hero_JoyStickControl>();
        //计算翻滚、踢间隔
        RollInterim *= 50;
        RollCount = RollInterim;
        KickInterim *= 50;
        KickCount = KickInterim;
    }

    // Update is called once per frame
    void Update()
    {
        // Ground detection runs first, even when control is off, so landing, falling state and
        // fall damage update before any input is read.
        FloatDetect();
        //移动控制
        if (CanControl)
        {
            Move();
            SpecialMove();
            Roll();
            Kick();
            //跳跃控制，包括二段跳
            Jump_2();
            // `Jump_2` is called before `Jump` on purpose. A ground jump sets state 2 in this
            // frame; if `Jump_2` ran afterwards, the same keyboard press would still read as
            // `GetKeyDown` and fire the double jump at once.
            Jump();
            JumpAttack();
            //攻击控制
            S_Charge();
            H_Charge();
            // Runs last, so every handler above sees this frame's press before it is cleared.
            // `IsPress` is left alone because it reflects a held button.
            Del_ButtonSign();
        }
    }

    /// <summary>
    /// Both cooldowns count in fixed ticks, so they do not depend on frame rate.
    /// </summary>
    private void FixedUpdate()
    {
        if (DamageProtectCount > 0)
        {
            // Drains 0.5 per tick, i.e. 25 per second at 50 Hz.
            DamageProtectCount -= 0.5f;
        }

        if (RollCount < RollInterim)
        {
            // Stops once it reaches the interim, which marks the action as ready. `Roll` and
            // `Kick` set it back to 0.
            RollCount++;
        }

        if (KickCount < KickInterim)
        {
            KickCount++;
        }
    }
    //---------------------------------控制模块---------------------------------

    /// <summary>
    /// 清除UI按钮信号
    /// </summary>
    private void Del_ButtonSign()
    {
        // `IsUp` and `IsDown` are one-frame signals from the UI controls. Without this reset, one
        // tap would be handled again in every later frame.
        Button_S_Attack.IsUp = false;
        Button_H_Attack.IsUp = false;
        Button_S_Attack.IsDown = false;
        Button_H_Attack.IsDown = false;
        Button_Jump.IsDown = false;
        Button_Roll.IsDown = false;
        Button_Kick.IsDown = false;
    }
    /// <summary>
    /// Light attack button. Holding charges; releasing before full charge performs the next combo
    /// step chosen by the current state; reaching full charge fires the charged attack at once.
    /// `HasAttack` blocks all of this until the current attack's recovery `Invoke` clears it.
    /// </summary>
    private void S_Charge()
    {
        if (!HasAttack)
        {
            // Charging and light attacks are only accepted from idle/move (0, 1), from light combo
            // states 5–8, from heavy combo states 13–15, or from light charging (19).
            if (Data.State == 0 || Data.State == 1 || Data.State >= 13 && Data.State <= 15 || Data.State == 19 || Data.State >= 5 && Data.State <= 8)
            {
                if (Input.GetKey(KeyCode.J) || Button_S_Attack.IsPress)
                {
                    if (S_ChargeCount < S_ChargeMax)
                    {
                        // Grows at 100 units per second. The else branch clamps it to the max on
                        // the next held frame.
                        S_ChargeCount += 100 * Time.deltaTime;
                    }
                    else
                    {
                        S_ChargeCount = S_ChargeMax;
                    }

                    if (S_ChargeCount >= S_ChargeStart)
                    {
                        // Only idle, move and light combo states switch to the charge pose. Heavy
                        // combo states keep their state while the counter still grows.
                        if (Data.State == 0 || Data.State == 1 || Data.State >= 5 && Data.State <= 8)
                        {
                            Data.State = 19;
                        }
                    }
                }

                // On release, the state selects the combo step: 5→`S_Attack2`, 6→`S_Attack3`,
                // 7→`S_Attack4`. States 0, 1, 8, 13–15 and 19 restart at `S_Attack1`, so after the
                // fourth hit the chain loops.
                if (Input.GetKeyUp(KeyCode.J) || Button_S_Attack.IsUp)
                {
                    if (S_ChargeCount < S_ChargeMax)
                    {
                        if (Data.State == 0 || Data.State == 1 || Data.State == 8 || Data.State >= 13 && Data.State <= 15 || Data.State == 19)
                        {
                            S_Attack1();
                        }
                        else if (Data.State == 5)
                        {
                            S_Attack2();
                        }
                        else if (Data.State == 6)
                        {
                            S_Attack3();
                        }
                        else if (Data.State == 7)
                        {
                            S_Attack4();
                        }
                    }

                    // Reset on every release, so a partial charge never carries over to the next
                    // press.
                    S_ChargeCount = 0;
                }

                // Also fires while the button is still held. The counter resets to 0, and
                // `HasAttack` then blocks the handler until `IsAttackRecover` runs 0.4 s later.
                if (S_ChargeCount >= S_ChargeMax)
                {
                    S_ChargeAttack();
                    S_ChargeCount = 0;
                }
            }
        }
    }
    /// <summary>
    /// Heavy attack button, with the same hold, release and full-charge scheme as `S_Charge`. Its
    /// combo is 13→14→15, and the charged attack is the spinning `H_ChargeAttack`.
    /// </summary>
    private void H_Charge()
    {
        if (!HasAttack)
        {
            if (Data.State == 0 || Data.State == 1 || Data.State >= 13 && Data.State <= 15 || Data.State == 21 || Data.State >= 5 && Data.State <= 8)
            {
                if (Input.GetKey(KeyCode.U) || Button_H_Attack.IsPress)
                {
                    if (H_ChargeCount < H_ChargeMax)
                    {
                        H_ChargeCount += 100 * Time.deltaTime;
                    }
                    else
                    {
                        H_ChargeCount = H_ChargeMax;
                    }

                    if (H_ChargeCount >= H_ChargeStart)
                    {
                        // Unlike the light handler, light combo states 5–8 do not switch to the
                        // heavy charge pose (21). They can still charge to full and release into
                        // `H_Attack1`.
                        if (Data.State == 0 || Data.State == 1 || Data.State >= 13 && Data.State <= 15)
                        {
                            Data.State = 21;
                        }
                    }
                }
                if (Input.GetKeyUp(KeyCode.U) || Button_H_Attack.IsUp)
                {
                    if (H_ChargeCount < H_ChargeMax)
                    {
                        // State 13 leads to `H_Attack2` and 14 to `H_Attack3`. Idle, move, any
                        // light combo state, 15 or 21 start over at `H_Attack1`.
                        if (Data.State == 0 || Data.State == 1 || Data.State >= 5 && Data.State <= 8 || Data.State == 15 || Data.State == 21)
                        {
                            H_Attack1();
                        }
                        else if (Data.State == 13)
                        {
                            H_Attack2();
                        }
                        else if (Data.State == 14)
                        {
                            H_Attack3();
                        }
                    }
                    H_ChargeCount = 0;
                }
                // Fires as soon as the counter reaches 100, i.e. after 1 s of holding.
                if (H_ChargeCount >= H_ChargeMax)
                {
                    H_ChargeAttack();
                    H_ChargeCount = 0;
                }
            }
        }
    }
    /// <summary>
    /// 横向移动控制方法
    /// </summary>
    private void Move()
    {
        // Normal walking is allowed only in these states, including the airborne states 2, 3 and
        // 16, so air control uses full speed there.
        if (Data.State == 0 || Data.State == 1 || Data.State == 2 || Data.State == 3 || Data.State == 16 || Data.State == 18)
        {
            if (Input.GetKey(KeyCode.D) || JoyStick.dir == 1)
            {
                if (FaceDir == 0)
                {
                    FaceDir = 1;
                    // Turning the model, not negating the speed, is what reverses the walk.
                    // `Translate` below moves along local forward, which turns with the model.
                    transform.Rotate(Vector3.up * 180);
                }

                // `Translate` defaults to local space, so this always moves the way the hero
                // faces.
                transform.Translate(Vector3.forward * Data.MoveSpeed * Time.deltaTime);
                if (Data.State == 0)
                {
                    Data.State = 1;
                }
            }
            else if (Input.GetKey(KeyCode.A) || JoyStick.dir == -1)
            {
                if (FaceDir == 1)
                {
                    FaceDir = 0;
                    transform.Rotate(Vector3.up * 180);
                }

                transform.Translate(Vector3.forward * Data.MoveSpeed * Time.deltaTime);
                if (Data.State == 0)
                {
                    Data.State = 1;
                }
            }
            else
            {
                // Only state 1 falls back to 0, so states such as jumping are not overwritten when
                // no key is held.
                if (Data.State == 1)
                {
                    Data.State = 0;
                }
            }
        }
    }
    /// <summary>
    /// 特殊状态下横向移动
    /// </summary>
    private void SpecialMove()
    {
        // Slow drift while acting: 30% of `MoveSpeed`, or full speed during the jump attack (4)
        // and the heavy charged spin (22).
        float speed = Data.MoveSpeed * 0.3f;
        if (Data.State == 4 || Data.State == 22)
        {
            speed = Data.MoveSpeed;
        }
        if (Data.State == 4 || Data.State >= 5 && Data.State <= 8 || Data.State >= 13 && Data.State <= 15 || Data.State == 17 || Data.State >= 19 && Data.State <= 23)
        {
            // The hero does not turn here. Multiplying local forward by the facing sign makes D
            // push the same world direction either way. Facing right (`dir` 1), forward goes with
            // D; facing left (`dir` −1), forward × −1 goes back toward D's side.
            var dir = FaceDir > 0 ? 1 : -1;
            if (Input.GetKey(KeyCode.D) || JoyStick.dir == 1)
            {
                transform.Translate(Vector3.forward * speed * Time.deltaTime * dir);
            }
            if (Input.GetKey(KeyCode.A) || JoyStick.dir == -1)
            {
                transform.Translate(Vector3.forward * speed * Time.deltaTime * dir * -1);
            }
        }
    }
    /// <summary>
    /// 翻滚控制方法
    /// </summary>
    private void Roll()
    {
        // Rolling needs ground contact, the listed states and a full `RollCount`.
        if (!IsFloat)
        {
            if (Data.State == 0 || Data.State == 1 || Data.State >= 5 && Data.State <= 8 || Data.State >= 13 && Data.State <= 15 || Data.State >= 18 && Data.State <= 23)
            {
                if (Input.GetKeyDown(KeyCode.L) || Button_Roll.IsDown)
                {
                    if (RollCount >= RollInterim)
                    {
                        // The facing is updated from the held direction first, so the roll impulse
                        // below follows the input rather than the old facing.
                        ChangeDir();
                        var dir = FaceDir > 0 ? 1 : -1;
                        GetComponent<Rigidbody>().AddForce(Vector3.right * Data.RollForce * dir);
                        // Writing 17 and 117 in turn gives a fresh state value even when one roll
                        // follows another.
                        if (LastRollState == 17)
                        {
                            Data.State = 117;
                            LastRollState = 117;
                        }
                        else
                        {
                            Data.State = 17;
                            LastRollState = 17;
                        }

                        Data.IsRoll = true;
                        // `IsRoll` stays true for `Data.Roll_DamageAvoid_time` seconds, then
                        // `IsRollRecover` clears it.
                        Invoke("IsRollRecover", Data.Roll_DamageAvoid_time);
                        S_ChargeCount = H_ChargeCount = 0;
                        RollCount = 0;
                    }
                }
            }
        }
    }
    /// <summary>
    /// 跳跃控制方法
    /// </summary>
    private void Jump()
    {
        // Ground jump: needs ground contact and one of the listed states. It adds an upward
        // impulse and sets state 2.
        if (!IsFloat)
        {
            if (Data.State == 0 || Data.State == 1 || Data.State >= 5 && Data.State <= 8 || Data.State >= 13 && Data.State <= 15 || Data.State >= 18 && Data.State <= 23)
            {
                if (Input.GetKeyDown(KeyCode.K) || Button_Jump.IsDown)
                {
                    // Clears the UI flag at once, so `JumpAttack` and anything else later in this
                    // frame do not read the same tap again.
                    Button_Jump.IsDown = false;
                    GetComponent<Rigidbody>().AddForce(Vector3.up * Data.JumpForce);
                    Data.State = 2;
                }
            }
        }
    }
    /// <summary>
    /// Allowed once per airtime from states 2, 3 or 4. `HasJump_2` is cleared only when
    /// `FloatDetect` finds the floor.
    /// </summary>
    private void Jump_2()
    {
        if (!HasJump_2)
        {
            if (Data.State == 2 || Data.State == 3 || Data.State == 4)
            {
                if (Input.GetKeyDown(KeyCode.K) || Button_Jump.IsDown)
                {
                    Button_Jump.IsDown = false;
                    GetComponent<Rigidbody>().AddForce(Vector3.up * Data.JumpForce);
                    Data.State = 16;
                    HasJump_2 = true;
                }
            }
        }
    }
    /// <summary>
    /// Either attack button in the air (states 2, 3, 16) starts the jump attack. It is not gated by
    /// `HasAttack`, and landing returns state 4 to 0.
    /// </summary>
    private void JumpAttack()
    {
        if (Data.State == 2 || Data.State == 3 || Data.State == 16)
        {
            if (Input.GetKeyDown(KeyCode.J) || Input.GetKeyDown(KeyCode.U) || Button_S_Attack.IsDown || Button_H_Attack.IsDown)
            {
                Data.State = 4;
                // Deals 1.5× damage after `DamageDelay` using the heavy hit sphere (type 2). The
                // hit is skipped if the state has left 4 by then, e.g. because the hero landed
                // first.
                StartCoroutine(Damage(Data.Damage * 1.5f, DamageDelay, 2, Data.S_AtForce, 0, Data.State));
            }
        }
    }
    /// <summary>
    /// Kick: ground only, gated by the 60-tick `KickCount` cooldown instead of `HasAttack`. Its hit
    /// (type 5) can also push "ActiveStone" bodies and turn switches.
    /// </summary>
    private void Kick()
    {
        if (!IsFloat)
        {
            if (Data.State == 0 || Data.State == 1 || Data.State >= 5 && Data.State <= 8 || Data.State >= 13 && Data.State <= 15 || Data.State >= 18 && Data.State <= 22)
            {
                if (Input.GetKeyDown(KeyCode.I) || Button_Kick.IsDown)
                {
                    if (KickCount >= KickInterim)
                    {
                        Data.State = 23;
                        KickCount = 0;
                        // Half damage, 0.36 s delay, kick force, and a Down value of 1 passed to
                        // the target's `Hurt`.
                        StartCoroutine(Damage(Data.Damage * 0.5f, DamageDelay * 1.2f, 5, Data.KickForce, 1, Data.State));
                    }
                }
            }
        }
    }
    //---------------------------------攻击模块---------------------------------
    /// <summary>
    /// 蓄力攻击方法
    /// </summary>
    private void S_ChargeAttack()
    {
        // `HasAttack` is cleared 0.4 s later by `IsAttackRecover`, while the hit lands at 0.3 s if
        // the state is still 20.
        HasAttack = true;
        Invoke("IsAttackRecover", S_AtInterim);
        Data.State = 20;
        // 2.5× damage with the type 3 sphere and a Down value of 2.
        StartCoroutine(Damage(Data.Damage * 2.5f, 0.3f, 3, Data.S_ChAtForce, 2, Data.State));
    }
    /// <summary>
    /// Spinning heavy charge: turns toward the held direction, pushes the body along x, and
    /// schedules three hits.
    /// </summary>
    private void H_ChargeAttack()
    {
        // `dir` must be read after `ChangeDir`, so the push uses the new facing.
        ChangeDir();
        var dir = FaceDir > 0 ? 1 : -1;
        GetComponent<Rigidbody>().AddForce(Vector3.right * Data.RotateForce * dir);
        HasAttack = true;
        Invoke("IsAttackRecover", H_AtInterim);
        Data.State = 22;
        // Three hits at 0.23, 0.55 and 0.87 s, each 2× damage. Each hit checks on its own that the
        // state is still 22, so anything that ends the spin cancels the hits still pending.
        StartCoroutine(Damage(Data.Damage * 2, 0.23f, 4, Data.H_ChAtForce, 0, Data.State));
        StartCoroutine(Damage(Data.Damage * 2, 0.55f, 4, Data.H_ChAtForce, 0, Data.State));
        StartCoroutine(Damage(Data.Damage * 2, 0.87f, 4, Data.H_ChAtForce, 0, Data.State));
    }
    /// <summary>
    /// 轻攻段式
    /// </summary>
    private void S_Attack1()
    {
        // Light combo steps share one pattern: lock with `HasAttack`, schedule its release, set
        // the step's state, and schedule a delayed hit that only lands if that state is still
        // current.
        HasAttack = true;
        Invoke("IsAttackRecover", S_AtInterim);
        Data.State = 5;
        StartCoroutine(Damage(Data.Damage * 1, DamageDelay, 1, Data.S_AtForce, 0, Data.State));
    }
    private void S_Attack2()
    {
        HasAttack = true;
        Invoke("IsAttackRecover", S_AtInterim);
        Data.State = 6;
        StartCoroutine(Damage(Data.Damage * 1, DamageDelay, 1, Data.S_AtForce, 0, Data.State));
    }
    private void S_Attack3()
    {
        HasAttack = true;
        // Third step recovers faster: 0.4 × 0.64 = 0.256 s, with its hit at 0.225 s.
        Invoke("IsAttackRecover", S_AtInterim * 0.64f);
        Data.State = 7;
        StartCoroutine(Damage(Data.Damage * 1.5f, DamageDelay * 0.75f, 1, Data.S_AtForce, 0, Data.State));
    }
    private void S_Attack4()
    {
        HasAttack = true;
        // Final step: 0.8 s recovery and its hit at 0.375 s.
        Invoke("IsAttackRecover", S_AtInterim * 2);
        Data.State = 8;
        StartCoroutine(Damage(Data.Damage * 1.5f, DamageDelay * 1.25f, 1, Data.S_AtForce, 0, Data.State));
    }
    /// <summary>
    /// 重攻段式
    /// </summary>
    private void H_Attack1()
    {
        HasAttack = true;
        Invoke("IsAttackRecover", H_AtInterim);
        Data.State = 13;
        // Heavy steps wait 0.36 s before the hit and lock for 0.65 s.
        StartCoroutine(Damage(Data.Damage * 1.2f, DamageDelay * 1.2f, 2, Data.H_AtForce, 0, Data.State));
    }
    private void H_Attack2()
    {
        HasAttack = true;
        Invoke("IsAttackRecover", H_AtInterim);
        Data.State = 14;
        StartCoroutine(Damage(Data.Damage * 1.3f, DamageDelay * 1.2f, 2, Data.H_AtForce, 0, Data.State));
    }
    private void H_Attack3()
    {
        HasAttack = true;
        // Last heavy step: 0.8125 s lock, 2× damage, and Down value 1.
        Invoke("IsAttackRecover", H_AtInterim * 1.25f);
        Data.State = 15;
        StartCoroutine(Damage(Data.Damage * 2f, DamageDelay * 1.25f, 2, Data.H_AtForce, 1, Data.State));
    }
    /// <summary>
    /// 方向改变方法
    /// </summary>
    private void ChangeDir()
    {
        // Turns to match the held direction. Holding no direction leaves the facing unchanged.
        if (Input.GetKey(KeyCode.D) || JoyStick.dir == 1)
        {
            if (FaceDir == 0)
            {
                FaceDir = 1;
                transform.Rotate(Vector3.up * 180);
                // The early return keeps a left input in the same frame from turning the model
                // straight back.
                return;
            }
        }
        if (Input.GetKey(KeyCode.A) || JoyStick.dir == -1)
        {
            if (FaceDir == 1)
            {
                FaceDir = 0;
                transform.Rotate(Vector3.up * 180);
            }
        }
    }
    /// <summary>
    /// 高度差计算
    /// </summary>
    private void FallDisCalc()
    {
        // `FloatPos1` is where the hero left the ground, not the top of the jump, so jumping in
        // place gives about 0. Example: leaving a ledge at y = 10 and landing at y = 2 gives 8.
        // Landing higher than the takeoff point gives a negative value and no damage.
        var DIS = FloatPos1.y - FloatPos2.y;
        // The lethal threshold is checked first. A fall past it deals `MaxHP` as damage, while a
        // smaller fall past the start distance deals `FallHurtPercent` of `MaxHP` with Down 1,
        // which knocks the hero down.
        if (DIS > Data.FallHurt_DeadDis)
        {
            Hurt(Data.MaxHP, 1, 0, 0);
            Instantiate(Audio_FallHurt, transform.position, transform.rotation);
        }
        else if (DIS > Data.FallHurt_StartDis)
        {
            Hurt(Data.FallHurtPercent * Data.MaxHP, 1, 0f, 1);
            Instantiate(Audio_FallHurt, transform.position, transform.rotation);
        }
    }
    /// <summary>
    /// 离地判定、下降记录与落点
    /// </summary>
    private void FloatDetect()
    {
        // Three short downward rays from the foot points. The middle one is shorter (0.1 instead
        // of 0.15).
        bool Land1 =
            Physics.Raycast(LandPos1.transform.position, Vector3.down, out RaycastHit lp1, 0.15f);

        bool Land2 =
            Physics.Raycast(LandPos2.transform.position, Vector3.down, out RaycastHit lp2, 0.1f);

        bool Land3 =
            Physics.Raycast(LandPos3.transform.position, Vector3.down, out RaycastHit lp3, 0.15f);

        // A ray may hit a non-floor object. The else-if chain then tries the next ray, so the hero
        // is grounded when any ray hits a Floor-layer object, and airborne otherwise.
        if (Land1 || Land2 || Land3)
        {
            // The three grounded branches are identical and differ only in which ray confirmed the
            // floor.
            if (Land1 && lp1.transform.gameObject.layer == (int)Layers.Floor)
            {
                // Only the first grounded frame after airtime computes fall damage.
                if (IsFloat)
                {
                    FloatPos2 = transform.position;
                    FallDisCalc();
                }

                IsFloat = false;
                // Landing returns the jump and air states to idle. Only states 3 and 4 play the
                // landing sound; states 2 and 16 land silently.
                if (Data.State == 2 || Data.State == 3 || Data.State == 4 || Data.State == 16)
                {
                    if (Data.State != 2 && Data.State != 16)
                    {
                        Instantiate(Audio_Land, transform.position, transform.rotation);
                    }
                    Data.State = 0;
                }

                if (HasJump_2)
                {
                    HasJump_2 = false;
                }
            }
            else if (Land2 && lp2.transform.gameObject.layer == (int)Layers.Floor)
            {
                if (IsFloat)
                {
                    FloatPos2 = transform.position;
                    FallDisCalc();
                }

                IsFloat = false;
                if (Data.State == 2 || Data.State == 3 || Data.State == 4 || Data.State == 16)
                {
                    if (Data.State != 2 && Data.State != 16)
                    {
                        Instantiate(Audio_Land, transform.position, transform.rotation);
                    }
                    Data.State = 0;
                }

                if (HasJump_2)
                {
                    HasJump_2 = false;
                }
            }
            else if (Land3 && lp3.transform.gameObject.layer == (int)Layers.Floor)
            {
                if (IsFloat)
                {
                    FloatPos2 = transform.position;
                    FallDisCalc();
                }

                IsFloat = false;
                if (Data.State == 2 || Data.State == 3 || Data.State == 4 || Data.State == 16)
                {
                    if (Data.State != 2 && Data.State != 16)
                    {
                        Instantiate(Audio_Land, transform.position, transform.rotation);
                    }
                    Data.State = 0;
                }

                if (HasJump_2)
                {
                    HasJump_2 = false;
                }
            }
            else
            {
                if (!IsFloat)
                {
                    // `FloatPos1` is set only on the first airborne frame, so it keeps the takeoff
                    // point for the whole fall.
                    FloatPos1 = transform.position;
                }

                IsFloat = true;
                // Leaving the ground cancels any charge in progress.
                S_ChargeCount = H_ChargeCount = 0;
                // Any other state becomes the falling state 3. Jump, air attack, 9, 10, roll
                // (17/117) and the spin (22) keep their own state while airborne.
                if (Data.State != 2 && Data.State != 3 && Data.State != 4 && Data.State != 16 && Data.State != 9 &&
                    Data.State != 10 && Data.State != 17 && Data.State != 117 && Data.State != 22)
                {
                    Data.State = 3;
                }
            }
        }
        else
        {
            if (!IsFloat)
            {
                FloatPos1 = transform.position;
            }

            IsFloat = true;
            S_ChargeCount = H_ChargeCount = 0;
            if (Data.State != 2 && Data.State != 3 && Data.State != 4 && Data.State != 16 && Data.State != 9 &&
                Data.State != 10 && Data.State != 17 && Data.State != 117 && Data.State != 22)
            {
                Data.State = 3;
            }
        }
    }

    /// <summary>
    /// 受伤方法
    /// </summary>
    /// <param name="damage"></param>
    /// <param name="Damage_dir"></param>
    /// <param name="Force"></param>
    /// <param name="Down"></param>
    public void Hurt(float damage, int Damage_dir, float Force, int Down)
    {
        // `Damage_dir` is the ±1 x-direction of the knockback. `Force` is its size. A nonzero
        // `Down` always knocks the hero down.
        Data.HP -= damage;
        if (Data.HP <= 0)
        {
            Data.IsDead = true;
            // Death turns off input handling, sets state 10, and shows the death window 1 s later.
            CanControl = false;
            Data.State = 10;
            Invoke("DeadWinapp", 1);
        }
        else
        {
            // Protection grows by the hit's share of max HP in percent, truncated. Example: 30
            // damage with `MaxHP` 200 adds 15. The sum is compared after adding, so the hit that
            // reaches the max already knocks the hero down.
            DamageProtectCount += (int)(damage / Data.MaxHP * 100);
            S_ChargeCount = H_ChargeCount = 0;
            if (Down == 0 && DamageProtectCount < Data.Max_DamageProtect)
            {
                // During the spin (22) a light hit still costs HP but gives no push and no stagger
                // state.
                if (Data.State != 22)
                {
                    GetComponent<Rigidbody>().AddForce(Vector3.right * Force * Damage_dir);
                    // Alternating 9 and 109 gives back-to-back staggers a changed state value.
                    if (Data.State == 9)
                    {
                        Data.State = 109;
                    }
                    else
                    {
                        Data.State = 9;
                    }
                }
            }
            else
            {
                // Knockdown pushes twice as hard as a stagger.
                GetComponent<Rigidbody>().AddForce(Vector3.right * Force * 2 * Damage_dir);
                Data.State = 10;
                // Moves from 10 to 12 after 2 s, but only if nothing else changed the state first.
                // `IsLie` stays true for 3.2 s.
                StartCoroutine(StateChange(12, 2f, Data.State));
                Data.IsLie = true;
                Invoke("IsLieRecover", 3.2f);
            }
        }
    }
    /// <summary>
    /// 死亡窗口弹出方法
    /// </summary>
    private void DeadWinapp()
    {
        // Finds the death window by its path under "UI" and activates it.
        GameObject.Find("UI").transform.Find("窗口界面").Find("死亡窗口").gameObject.SetActive(true);
    }
    /// <summary>
    /// 攻击状态返回
    /// </summary>
    private void IsAttackRecover()
    {
        // Called by the delayed `Invoke` calls in the attack methods. It reopens both charge
        // handlers.
        HasAttack = false;
    }
    /// <summary>
    /// 倒地状态恢复
    /// </summary>
    private void IsLieRecover()
    {
        Data.IsLie = false;
    }
    /// <summary>
    /// Ends the roll window opened in `Roll`.
    /// </summary>
    private void IsRollRecover()
    {
        Data.IsRoll = false;
    }
    /// <summary>
    /// Delayed hit test. It waits `time` seconds, and only if the state still equals `PreState` (or
    /// `PreState` is −1) collects colliders in the sphere for `AttackType`. It then hurts enemies,
    /// pushes stones, turns switches and damages wood, and spawns a hit sound for each target hit.
    /// </summary>
    IEnumerator Damage(float damage, float time, int AttackType, float Force, int Down, int PreState)
    {
        yield return new WaitForSeconds(time);
        if (Data.State == PreState || PreState == -1)
        {
            Collider[] colliders = null;
            // Sphere centre and radius per attack type: 1 light 0.8, 2 heavy/jump 1, 3 light
            // charge 1, 4 heavy spin 1.3, 5 kick 0.25.
            switch (AttackType)
            {
                case 1:
                    colliders = Physics.OverlapSphere(HitPos_1_S_At.transform.position, 0.8f);
                    break;
                case 2:
                    colliders = Physics.OverlapSphere(HitPos_2_H_At.transform.position, 1f);
                    break;
                case 3:
                    colliders = Physics.OverlapSphere(HitPos_3_S_Ch.transform.position, 1f);
                    break;
                case 4:
                    colliders = Physics.OverlapSphere(HitPos_4_H_Ch.transform.position, 1.3f);
                    break;
                case 5:
                    colliders = Physics.OverlapSphere(HitPos_5_Kick.transform.position, 0.25f);
                    break;
            }
            foreach (Collider col in colliders)
            {
                if (col.CompareTag("Enemy"))
                {
                    // Enemies flagged `IsProtected` are skipped entirely, with no damage and no
                    // sound.
                    if (col.GetComponent<Enemy_Data>().IsProtected)
                    {
                        continue;
                    }
                    else
                    {
                        // The enemy's knockback sign comes from its x position relative to the
                        // hero, not from the hero's facing.
                        var dir = col.transform.position.x - transform.position.x > 0 ? 1 : -1;
                        // `EnemyType` selects which enemy script receives `Hurt`. Types 1 and 2
                        // both use `Enemy_Basic`.
                        switch (col.GetComponent<Enemy_Data>().EnemyType)
                        {
                            case 1:
                                col.GetComponent<Enemy_Basic>().Hurt(damage, dir, Force, Down);
                                break;
                            case 2:
                                col.GetComponent<Enemy_Basic>().Hurt(damage, dir, Force, Down);
                                break;
                            case 3:
                                col.GetComponent<Enemy_Gongbing>().Hurt(damage, dir, Force, Down);
                                break;
                            case 4:
                                col.GetComponent<Enemy_Fubing>().Hurt(damage, dir, Force, Down);
                                break;
                            case 5:
                                col.GetComponent<Enemy_Dunbing>().Hurt(damage, dir, Force, Down);
                                break;
                            case 6:
                                col.GetComponent<Enemy_Toushibing>().Hurt(damage, dir, Force, Down);
                                break;
                            case 7:
                                col.GetComponent<Enemy_Taidaobing>().Hurt(damage, dir, Force, Down);
                                break;
                            case 8:
                                col.GetComponent<Enemy_EliteGongbing>().Hurt(damage, dir, Force, Down);
                                break;
                        }

                        if (AttackType == 5)
                        {
                            // `Random.Range` with ints excludes the upper bound, so this picks 1
                            // or 2, and `Range(1, 5)` below picks 1 to 4.
                            switch (Random.Range(1, 3))
                            {
                                case 1:
                                    Instantiate(Audio_KickHit1, transform.position, transform.rotation);
                                    break;
                                case 2:
                                    Instantiate(Audio_KickHit2, transform.position, transform.rotation);
                                    break;
                            }
                        }
                        else if (AttackType >= 1 && AttackType <= 4)
                        {
                            // A type 5 enemy with `ShieldProtect` set gets wood hit sounds instead
                            // of sword sounds. Its `Hurt` is still called above.
                            if (col.GetComponent<Enemy_Data>().EnemyType == 5 &&
                                col.GetComponent<Enemy_Dunbing>().ShieldProtect)
                            {
                                switch (Random.Range(1, 3))
                                {
                                    case 1:
                                        Instantiate(Audio_HitWood1, transform.position, transform.rotation);
                                        break;
                                    case 2:
                                        Instantiate(Audio_HitWood2, transform.position, transform.rotation);
                                        break;
                                }
                            }
                            else
                            {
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
                //对活动巨石起作用
                else if (col.CompareTag("ActiveStone"))
                {
                    var dir = col.transform.position.x - transform.position.x > 0 ? 1 : -1;
                    if (AttackType == 5)
                    {
                        // Only the kick moves a stone. It uses `KickForce2` along world x,
                        // pointing away from the hero.
                        col.GetComponent<Rigidbody>().AddForce(Vector3.right * Data.KickForce2 * dir);
                        switch (Random.Range(1, 3))
                        {
                            case 1:
                                Instantiate(Audio_KickHit1, transform.position, transform.rotation);
                                break;
                            case 2:
                                Instantiate(Audio_KickHit2, transform.position, transform.rotation);
                                break;
                        }
                    }
                }
                else if (col.CompareTag("Switch"))
                {
                    var dir = col.transform.position.x - transform.position.x > 0 ? 1 : -1;
                    if (AttackType == 5)
                    {
                        // Only the kick turns a switch, passing the side the hero stands on.
                        col.GetComponent<Switch1>().Turn(dir);
                        Instantiate(Audio_KickHit1, transform.position, transform.rotation);
                    }
                }
                else if (col.CompareTag("Woodbox"))
                {
                    // Boxes already marked broken are ignored. Any attack type damages an unbroken
                    // box, and the kick uses its own sound.
                    if (!col.GetComponent<WoodBox>().IsBreak)
                    {
                        col.GetComponent<WoodBox>().Hurt(damage);
                        if (AttackType == 5)
                        {
                            Instantiate(Audio_KickHit1, transform.position, transform.rotation);
                        }
                        else
                        {
                            switch (Random.Range(1, 3))
                            {
                                case 1:
                                    Instantiate(Audio_HitWood1, transform.position, transform.rotation);
                                    break;
                                case 2:
                                    Instantiate(Audio_HitWood2, transform.position, transform.rotation);
                                    break;
                            }
                        }
                    }
                }
                else if (col.CompareTag("Wood"))
                {
                    // Same handling as the wood box, for objects tagged "Wood".
                    if (!col.GetComponent<Wood>().IsBreak)
                    {
                        col.GetComponent<Wood>().Hurt(damage);
                        if (AttackType == 5)
                        {
                            Instantiate(Audio_KickHit1, transform.position, transform.rotation);
                        }
                        else
                        {
                            switch (Random.Range(1, 3))
                            {
                                case 1:
                                    Instantiate(Audio_HitWood1, transform.position, transform.rotation);
                                    break;
                                case 2:
                                    Instantiate(Audio_HitWood2, transform.position, transform.rotation);
                                    break;
                            }
                        }
                    }
                }
            }
        }
    }
    /// <summary>
    /// 状态改变，包括一些恢复
    /// </summary>
    /// <param name="targetState"></param>
    /// <param name="time"></param>
    /// <param name="PreState"></param>
    /// <returns></returns>
    IEnumerator StateChange(int targetState, float time, int PreState = -1)
    {
        // Delayed state change. It writes `targetState` only if the state is still `PreState`, or
        // always when `PreState` is −1, so a newer state set during the wait is not overwritten.
        yield return new WaitForSeconds(time);
        if (Data.State == PreState || PreState == -1)
        {
            Data.State = targetState;
        }
    }
}
