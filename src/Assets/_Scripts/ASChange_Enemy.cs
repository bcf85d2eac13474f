/*
 * Sets the parent's Enemy_Data.AniState and this object's Animator integer State to the same
 * number in one call, so both hold the same value.
 */
using UnityEngine;
public class ASChange_Enemy : MonoBehaviour
{
    Enemy_Data Data;
    Animator Ani;
    void Start()
    {
        Data=transform.parent.gameObject.GetComponent<Enemy_Data>();
        Ani=GetComponent<Animator>();
    }
    void ChangeState(int targetState=0)
    {
        Data.AniState=targetState;
        Ani.SetInteger("State",targetState);
    }
}
