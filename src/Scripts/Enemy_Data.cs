using UnityEngine;
public class Enemy_Data : MonoBehaviour
{
    public int EnemyType=1;//敌人种类
    public int AniState;//动画状态机
    // 0：站立状态 1：移动状态 2：跌落状态 3：受击状态 4：死亡状态  5：倒地状态 101：逆向受击状态
    // 103：后退受击状态 401：逆向死亡状态 501：逆向倒地状态状态
    // 6：左右攻击 7:左右2攻击 8：跳跃1攻击 9：跳跃2击 10：跳跃3攻击 11：格挡反击
    public int State;//状态
    // 0：可暂停 1：不可暂停
    
    public float Score=10;//击杀分数
    public float MoveSpeed=3;//移动速度
    public float Damage=10;//伤害
    public float Damage2;//第二伤害
    public float MaxHP=100;//最大生命值
    public float HP;//生命值
    public float DamageDis=0.65f;//受击范围
    public float DetectDisX=8;//检测距离
    public float DetectDisY=1.5f;//检测模型上下浮动距离
    public float DetectDisX_2=12;//检测距离 追逐
    public float DetectDisY_2=7.5f;//检测模型上下浮动距离 追逐
    public float AttackDis=1.4f;//攻击范围
    public float AttackInterim=3;//攻击间隔
    public float AttackStay=3;//攻击追踪感
    public float AtForce_1=120;//攻击击退力
    public float AtForce_2;//第二攻击击退力
    public float JumpForce=300;//跳跃力
    public float JumpInterim=1;//跳跃间隔
    public bool IsProtected;//防护中
    public bool IsDead;//是否死亡
    public bool CanMove=true;//是否能行动
    public bool CanAttack=true;//是否能攻击
    public bool CanJump=true;//是否能跳跃
    public bool HasFindHero;//发现敌人

    void Awake()
    {
        // Awake runs before any Start, so HP is full before other scripts read it.
        HP=MaxHP;
        Rand();
    }
    void Rand()
    {
        //移速随机
        int rand=Random.Range(-10,11);
        // Each of the three values is scaled by a random whole percent from -10 to +10, with 11
        // excluded; for example, speed 3 at +7 becomes 3.21.
        float bili1=(float)rand/100;
        MoveSpeed=MoveSpeed+MoveSpeed*bili1;
        //攻速随机
        int rand2=Random.Range(-10,11);
        float bili2=(float)rand2/100;
        // This is randomized in Awake, before Enemy_Basic.Start converts it to physics steps.
        AttackInterim=AttackInterim+AttackInterim*bili2;
        //距离随机
        int rand3=Random.Range(-10,11);
        float bili3=(float)rand3/100;
        AttackDis=AttackDis+AttackDis*bili3;
    }
}
