//敌人动画状态，对应Enemy_Data.AniState
public enum AniStates
{
    idle = 0,
    walk = 1,
    jump = 2,
    injure = 3,
    lie1 = 4,
    standUp = 5,
    attack1 = 6,
    attack2 = 7,
    attack3 = 8,
    attack4 = 9,
    attack5 = 10,
    attack6 = 11,
    attack7 = 12,
    attack8 = 13,
    attack9 = 14,
    baoqi = 15,
    injure_added = 103
}
//伤害是否击倒
public enum DamageDowns
{
    noDown = 0,
    down1 = 1
}
//BOSS打击位置
public enum HitPosIndex
{
    Attack1,
    Attack2,
    Baoqi
}
//层
public enum Layers
{
    /// <summary>
    /// Scenes.Floor casts this value to int for each floor object's layer, so every floor is on
    /// layer 12.
    /// </summary>
    Floor = 12
}
