/*
 * Sets the inherited Window to a named child of UI's window panel on Start, so the Window_Op
 * methods act on it.
 */
using UnityEngine;

public class Exit_Win : Window_Op
{
    private void Start()
    {
        Window = GameObject.Find("UI").transform.Find("窗口界面").Find("确认退出窗口").gameObject;
    }

}
