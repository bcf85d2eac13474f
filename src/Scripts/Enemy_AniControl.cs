/*
 * Each frame, copies Enemy_Data.AniState into the State integer of the Animator on the child named
 * Model.
 */
using UnityEngine;
public class Enemy_AniControl : MonoBehaviour
{
    Enemy_Data Data;
    Animator Ani;
    void Start()
    {
        Data=GetComponent<Enemy_Data>();
        Ani=transform.Find("Model").gameObject.GetComponent<Animator>();
    }
    void Update()
    {
        Ani.SetInteger("State",Data.AniState);
    }
}
