/*
 * Stone-throwing enemy. Once the hero is noticed, it approaches and picks between a melee attack1
 * within CloseAttack_Dis and a thrown stone (attack2) out to Data.AttackDis; both share one
 * cooldown counter, reset on each attack. The stone leaves 0.8 s into attack2, aimed at the hero's
 * TargetPos2, and the stone shown in the model is hidden. Every unprotected hit also hides that
 * stone. A fatal hit scores and schedules des, and a knockdown keeps the enemy protected until it
 * stands up.
 */
using UnityEngine;
using System.Collections;

public class Enemy_Toushibing: Enemy_Basic
{
    public float CloseAttack_Dis = 1.4f;

    //敌人自身参数
    private GameObject LaunchPos; //发射石块的位置
    private GameObject Model_Stone;

    //预制物
    public GameObject Stone; //石块

    // Start is called before the first frame update
    void Start()
    {
        Hero = GameObject.Find("Hero");
        Data = GetComponent<Enemy_Data>();
        LaunchPos = transform.Find("LaunchPos").gameObject;
        HitPos = transform.Find("HitPos").gameObject;
        LandPos = transform.Find("LandPos").gameObject;
        // Data.AttackInterim is multiplied by 50 before it is compared with AttackCount, so 2
        // becomes 100.
        AttackInterim = Data.AttackInterim * 50;
        DetectDisX = Data.DetectDisX;
        DetectDisY = Data.DetectDisY;
        Model_Stone = transform.Find("Model").Find("Stone").gameObject;
    }

    // Update is called once per frame
    void Update()
    {
        if (Data.IsDead)
            return;
        SetDis();
        FloatDetect();
        if (Data.HasFindHero)
        {
            Run();
            Attack();
        }
    }

    private void Attack()
    {
        if (Data.CanAttack == true)
        {
            if (Data.AniState == (int)AniStates.idle || Data.AniState == (int)AniStates.walk)
            {
                if (AttackCount >= AttackInterim && Mathf.Abs(DisWithHero.x) <= Data.AttackDis)
                {
                    ChangeDir();
                    if (Mathf.Abs(DisWithHero.x) <= CloseAttack_Dis)
                    {
                        Data.AniState = (int)AniStates.attack1;
                        StartCoroutine(Damage(Data.Damage, DamageDelay, Data.AtForce_1, (int)DamageDowns.noDown, Data.AniState));
                    }
                    else
                    {
                        Data.AniState = (int)AniStates.attack2;
                        // The stone is released 0.8 s into attack2, and only if the state is still
                        // attack2 by then.
                        StartCoroutine(LaunchStone(0.8f, Data.AniState));
                    }
                    AttackCount = 0;
                    IsAttack = true;
                    Invoke("IsAttackRecover", Data.AttackStay);
                }
            }
        }
    }

    public void Hurt(float damage, int Damage_dir, float Force, int Down)
    {
        if (Data.IsProtected == true)
            return;
        Data.HP -= damage;
        Model_Stone.SetActive(false);
        if (Data.HP <= 0)
        {
            GetComponent<Rigidbody>().AddForce(Vector3.right * Force * Damage_dir);
            Data.AniState = (int)AniStates.lie1;
            Data.IsProtected = true;
            // des is scheduled by name through Invoke three seconds later, so the fallen body
            // stays visible first.
            Invoke("des", 3);
            gameObject.layer = 11; //11:NoCollision
            Data.IsDead = true;
            GameObject.Find("UI").GetComponent<System_Data>().Score += Data.Score;
            GameObject.Find("UI").GetComponent<System_Data>().NewScore += Data.Score;
        }
        else
        {
            // There is no super armour here: any noDown hit staggers, and a second hit while in
            // injure gives injure_added.
            if (Down == (int)DamageDowns.noDown)
            {
                GetComponent<Rigidbody>().AddForce(Vector3.right * Force * Damage_dir);
                if (Data.AniState == (int)AniStates.injure)
                    Data.AniState = (int)AniStates.injure_added;
                else
                    Data.AniState = (int)AniStates.injure;
            }
            else
            {
                // Any other Down value knocks the enemy down: lie1 lasts 2.0 s, then standUp
                // follows if it is still lying, and IsProtected blocks damage until 2.3 s, just
                // after it rises.
                GetComponent<Rigidbody>().AddForce(Vector3.right * Force * Damage_dir);
                Data.AniState = (int)AniStates.lie1;
                StartCoroutine(StateChange((int)AniStates.standUp, 2.0f, Data.AniState));
                Data.IsProtected = true;
                Invoke("IsLieRecover", 2.3f);
            }
        }
    }

    private IEnumerator LaunchStone(float time, int PreState = -1)
    {
        yield return new WaitForSeconds(time);
        if (Data.AniState == PreState || PreState == -1)
        {
            GameObject stone = Instantiate(Stone, LaunchPos.transform.position, LaunchPos.transform.rotation);
            stone.GetComponent<Stone_Enemy>().damage = Data.Damage2;
            stone.GetComponent<Stone_Enemy>().force = Data.AtForce_2;
            // Stone_Enemy reads Target in its Start, which runs after this call returns, so
            // setting these fields right after Instantiate takes effect before the stone launches.
            stone.GetComponent<Stone_Enemy>().Target = Hero.transform.Find("TargetPos2").gameObject;
            Model_Stone.SetActive(false);
        }
    }
}
