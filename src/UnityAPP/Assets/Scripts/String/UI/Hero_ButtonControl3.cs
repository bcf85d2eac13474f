/*
 * Down sets IsDown, and nothing here resets it.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;
public class Hero_ButtonControl3 : MonoBehaviour
{
    public bool IsDown;

    
    public void Down()
    {
        IsDown = true;
    }
}
