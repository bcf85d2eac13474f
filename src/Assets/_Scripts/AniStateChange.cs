/*
 * Sets the parent's Hero_Data.State and this object's Animator integer State to the same number in
 * one call, so the two never differ after it runs.
 */
using UnityEngine;
public class AniStateChange : MonoBehaviour
{
    Hero_Data Data;
    Animator Ani;
    void Start()
    {
        Data=transform.parent.gameObject.GetComponent<Hero_Data>();
        Ani=GetComponent<Animator>();
    }
    void ChangeState(int targetState=0)
    {
        Data.State=targetState;
        Ani.SetInteger("State",targetState);
    }
}
