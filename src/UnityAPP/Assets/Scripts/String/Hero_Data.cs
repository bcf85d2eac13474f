/*
 * Holds the hero's runtime state and tuning values as public fields that other components read and
 * write. Its only logic fills HP from MaxHP when the object wakes.
 */
using UnityEngine;


public class Hero_Data : MonoBehaviour
{
    public int State;
    public float HP;
    public bool IsLie;
    public bool IsRoll;
    public bool IsDead;

    //Data
    public float MoveSpeed = 10;
    public float JumpForce = 350;
    public float RollForce = 400;
    public float RotateForce = 200;
    public float S_AtForce=100;
    public float H_AtForce = 120;
    public float S_ChAtForce = 200;
    public float H_ChAtForce = 120;
    public float KickForce = 150;
    public float KickForce2 = 200;
    //Ture Data
    public float Damage = 10;
    public float MaxHP = 100;
    public float FallHurt_StartDis = 8;
    public float FallHurt_DeadDis = 15;
    public float FallHurtPercent = 0.5f;
    public float Roll_DamageAvoid_time=0.5f;
    public float Max_DamageProtect = 30;
    

    void Awake()
    {
        // Awake runs before Start, so HP is already full (100 by default) when other scripts first
        // read it.
        HP = MaxHP;
    }
}
