/*
 * Spawns one sound object per call at this object's position and rotation. The walk sound is
 * chosen at random from two prefabs, and every other action uses its own fixed prefab.
 */
using System;
using UnityEngine;
public class Hero_OutputAudio : MonoBehaviour
{
    public GameObject Audio_Walk1;
    public GameObject Audio_Walk2;
    public GameObject Audio_JumpRoll;
    public GameObject Audio_Land;
    public GameObject Audio_Wave_S_At;
    public GameObject Audio_Wave_H_At;
    public GameObject Audio_Wave_S_Ch;
    public GameObject Audio_Wave_H_Ch;
    void Output_Walk()
    {
        // Fully qualified because the using System directive also brings in System.Random, which
        // would make a bare Random ambiguous. Range(1,3) returns 1 or 2.
        switch(UnityEngine.Random.Range(1,3))
        {
            case 1:
                Instantiate(Audio_Walk1,transform.position,transform.rotation);
            break;
            case 2:
                Instantiate(Audio_Walk2,transform.position,transform.rotation);
            break;
        }
    }
    void Output_JumpRoll()
    {
        Instantiate(Audio_JumpRoll,transform.position,transform.rotation);
    }
    void Output_Land()
    {
        Instantiate(Audio_Land,transform.position,transform.rotation);
    }
    void Output_Wave_S_At()
    {
        Instantiate(Audio_Wave_S_At,transform.position,transform.rotation);
    }
    void Output_Wave_H_At()
    {
        Instantiate(Audio_Wave_H_At,transform.position,transform.rotation);
    }
    void Output_Wave_S_Ch()
    {
        Instantiate(Audio_Wave_S_Ch,transform.position,transform.rotation);
    }
    void Output_Wave_H_Ch()
    {
        Instantiate(Audio_Wave_H_Ch,transform.position,transform.rotation);
    }
}
