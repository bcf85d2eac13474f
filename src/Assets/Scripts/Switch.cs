/*
 * Stores a switch type number and a two-state lever whose on/off animation plays only when the
 * state actually changes.
 */
using UnityEngine;



public class Switch_Data : MonoBehaviour
{
    public int SwitchType = 1;
}

public class Switch1 : MonoBehaviour
{
    public bool Switch;

    public void Turn_on()
    {
        if (Switch == false)
        {
            Switch = true;
            GetComponent<Animator>().Play("Switch_on");
        }
    }

    public void Turn_off()
    {
        if (Switch)
        {
            Switch = false;
            GetComponent<Animator>().Play("Switch_off");
        }
    }

    /// <summary>
    /// Only dir 1 or -1 that opposes the current state does anything; any other value is ignored.
    /// </summary>
    public void Turn(int dir)
    {
        if (dir == -1 && Switch == true) { Turn_off(); return; }
        if (dir == 1 && Switch == false) { Turn_on(); return; }
    }
}
