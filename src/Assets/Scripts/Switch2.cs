/*
 * Each frame, casts two one-unit rays inward from the LeftPos and RightPos children and turns the
 * switch on whenever either ray hits; its animation plays only on the frame the state flips.
 */
using UnityEngine;

public class Switch2 : MonoBehaviour
{
    public bool Switch;
    private bool PreSwitch;
    private GameObject LeftPos;
    private GameObject RightPos;

    void Start()
    {
        LeftPos = transform.Find("LeftPos").gameObject;
        RightPos = transform.Find("RightPos").gameObject;
    }

    // Update is called once per frame
    void Update()
    {
        Detect();
        Ani();
    }


    private void Detect()
    {
        RaycastHit hit1;
        bool isCasting1 = Physics.Raycast(LeftPos.transform.position, Vector3.right, out hit1, 1f);
        RaycastHit hit2;
        bool isCasting2 = Physics.Raycast(RightPos.transform.position, Vector3.left, out hit2, 1f);
        if (isCasting1 || isCasting2)
        {
            Switch = true;
        }
        else
        {
            Switch = false;
        }
    }

    private void Ani()
    {
        // PreSwitch starts false, so a switch that is on in its first frame plays Switch_on once,
        // while one that starts off plays nothing.
        if (PreSwitch != Switch)
        {
            if (Switch)
            {
                GetComponent<Animator>().Play("Switch_on");
            }
            else
            {
                GetComponent<Animator>().Play("Switch_off");
            }
        }
        PreSwitch = Switch;
    }
}
