/*
 * Records touch button state. Down sets IsPress and IsDown; Up clears IsPress and sets IsUp.
 * Nothing here clears IsDown or IsUp.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;
public class Hero_ButtonControl2 : MonoBehaviour
{
    public bool IsPress;
    public bool IsDown;
    public bool IsUp;

    public void Down()
    {
        IsPress = true;
        IsDown = true;
    }

    public void Up()
    {
        IsPress = false;
        IsUp = true;
    }
}
