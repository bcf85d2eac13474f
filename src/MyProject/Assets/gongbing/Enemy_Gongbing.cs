/*
 * Ranged enemy that, once it has noticed the hero, walks toward it and attacks when AttackCount
 * has reached AttackInterim and the hero is within Data.AttackDis horizontally. Within
 * CloseAttack_Dis it plays attack1 and deals melee damage after DamageDelay; farther out it plays
 * attack2 and fires an Arrow prefab. The arrow held by the model is hidden on firing and shown
 * again two seconds later. Detection, movement, turning and the melee hit come from Enemy_Basic.
 */
using UnityEngine;
using System.Collections;

public class Enemy_Gongbing : Enemy_Basic
{
    
    public float CloseAttack_Dis = 1.4f;

    //敌人自身参数
    protected GameObject LaunchPos; //发射弓箭的位置
    protected GameObject Model_Arrow;

    //预制物
    public GameObject Arrow; //弓箭

    // Start is called before the first frame update
    void Start()
    {
        Hero = GameObject.Find("Hero");
        Data = GetComponent<Enemy_Data>();
        LaunchPos = transform.Find("LaunchPos").gameObject;
        HitPos = transform.Find("HitPos").gameObject;
        LandPos = transform.Find("LandPos").gameObject;
        // Data.AttackInterim is multiplied by 50 before it is compared with AttackCount, so 1.5
        // becomes 75.
        AttackInterim = Data.AttackInterim * 50;
        DetectDisX = Data.DetectDisX;
        DetectDisY = Data.DetectDisY;
        Model_Arrow = transform.Find("Model").Find("Arrow").gameObject;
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

    protected void Attack()
    {
        if (Data.CanAttack == true)
        {
            if (Data.AniState == (int)AniStates.idle || Data.AniState == (int)AniStates.walk)
            {
                if (AttackCount >= AttackInterim && Mathf.Abs(DisWithHero.x) <= Data.AttackDis)
                {
                    ChangeDir();
                    // Example: if AttackDis were 6, a hero 1.0 away gets the melee swing and one
                    // 3.0 away gets an arrow.
                    if (Mathf.Abs(DisWithHero.x) <= CloseAttack_Dis)
                    {
                        Data.AniState = (int)AniStates.attack1;
                        StartCoroutine(Damage(Data.Damage, DamageDelay, Data.AtForce_1, (int)DamageDowns.noDown, Data.AniState));
                    }
                    else
                    {
                        Data.AniState = (int)AniStates.attack2;
                        StartCoroutine(LaunchArrow(DamageDelay, Data.AniState));
                    }
                    AttackCount = 0;
                    IsAttack = true;
                    Invoke("IsAttackRecover", Data.AttackStay);
                }
            }
        }
    }

    private void Model_Arrow_appear()
    {
        Model_Arrow.SetActive(true);
    }

    protected IEnumerator LaunchArrow(float time, int PreState = -1)
    {
        yield return new WaitForSeconds(time);
        // The arrow fires only if attack2 is still the state after the delay, so an interruption
        // during the wind-up cancels the shot.
        if (Data.AniState == PreState || PreState == -1)
        {
            GameObject arrow = Instantiate(Arrow, LaunchPos.transform.position, LaunchPos.transform.rotation);
            arrow.GetComponent<Arrow_Enemy>().damage = Data.Damage;
            arrow.GetComponent<Arrow_Enemy>().force = Data.AtForce_2;
            arrow.GetComponent<Arrow_Enemy>().Target = Hero.transform.Find("TargetPos").gameObject;
            Model_Arrow.SetActive(false);
            // Invoke finds Model_Arrow_appear by name, so renaming that method stops the held
            // arrow from reappearing.
            Invoke("Model_Arrow_appear", 2);
        }
    }
}
