/*
 * Spawns sound-carrying objects at this object's position and rotation, one per call, with a
 * random pick between two walk sounds.
 */
using UnityEngine;
public class Enemy_OutputAudio : MonoBehaviour
{
    public GameObject Audio_Walk1;
    public GameObject Audio_Walk2;
    public GameObject Audio_Jump;
    public GameObject Audio_Wave1;
    public GameObject Audio_Wave2;
    void Output_Walk()
    {
        // The integer Range excludes its upper bound, so this yields 1 or 2 with equal odds.
        switch(Random.Range(1,3))
        {
            case 1:
                Instantiate(Audio_Walk1,transform.position,transform.rotation);
            break;
            case 2:
                Instantiate(Audio_Walk2,transform.position,transform.rotation);
            break;
        }
    }
    void Output_Jump()
    {
        Instantiate(Audio_Jump,transform.position,transform.rotation);
    }
    void Output_Wave1()
    {
        Instantiate(Audio_Wave1,transform.position,transform.rotation);
    }
    void Output_Wave2()
    {
        Instantiate(Audio_Wave2,transform.position,transform.rotation);
    }
}
