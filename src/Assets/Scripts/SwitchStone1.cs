/*
 * Slides a stone forward or back to follow a linked switch. Start uses the switch's type to pick
 * its Switch1 or Switch2, and each Update copies that state, moves the stone, then spawns a sound
 * on a state change.
 */
using UnityEngine;

public class SwitchStone1 : MonoBehaviour
{
    public GameObject Audio;
    public GameObject Switch;
    private int switchtype;
    public float Maxdis = 3;
    public float Mindis;
    private float dis;
    public float Speed;

    private Switch1 S1;
    private Switch2 S2;

    private bool State;
    private bool PreState;

    void Start()
    {
        // Other SwitchType values leave switchtype at 0, so State is never updated and stays
        // false.
        switch(Switch.GetComponent<Switch_Data>().SwitchType)
        {
            case 1:
                switchtype = 1;
                S1 = Switch.GetComponent<Switch1>();
                break;
            case 2:
                switchtype = 2;
                S2 = Switch.GetComponent<Switch2>();
                break;
        }
    }

    // Update is called once per frame
    void Update()
    {
        SetState();
        Move();
        Voice();
    }

    private void Voice()
    {
        if (PreState != State)
        {
            Instantiate(Audio, transform.position, transform.rotation);
        }
        PreState = State;
    }

    private void SetState()
    {
        switch (switchtype)
        {
            case 1:
                State = S1.Switch;
                break;
            case 2:
                State = S2.Switch;
                break;
        }
    }

    private void Move()
    {
        // dis tracks travel from the start point. With Speed 2 at 60 fps, each frame adds about
        // 0.033, and movement stops once dis reaches Maxdis, which it may pass by one step.
        if(State && dis < Maxdis)
        {
            transform.Translate(Vector3.forward * Speed * Time.deltaTime);
            dis += Speed * Time.deltaTime;
            return;
        }
        else if (!State && dis > Mindis)
        {
            transform.Translate(Vector3.forward * Speed * Time.deltaTime * -1);
            dis -= Speed * Time.deltaTime;
            return;
        }
    }
}
