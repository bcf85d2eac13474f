/*
 * Calls ReStartScene three seconds after this window starts, which reloads the current scene.
 */
using UnityEngine;

public class Dead_Win : Window_Op
{

    private void Start()
    {
        Invoke("ReStartScene", 3f);
    }
}
