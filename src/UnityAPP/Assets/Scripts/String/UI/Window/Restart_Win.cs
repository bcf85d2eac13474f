using UnityEngine;

public class Restart_Win : Window_Op
{

    private void Start()
    {
        // Sets the inherited Window to a named child of UI's window panel on Start, so the
        // Window_Op methods act on it.
        Window = GameObject.Find("UI").transform.Find("窗口界面").Find("确认重开窗口").gameObject;
    }


}
