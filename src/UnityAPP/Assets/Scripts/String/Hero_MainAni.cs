/*
 * Hides Sword1 and shows Sword2 when ModelChange is called, which swaps the visible sword model.
 */
using UnityEngine;

public class Hero_MainAni : MonoBehaviour
{
    public GameObject Sword1;
    public GameObject Sword2;

    public void ModelChange()
    {
        Sword1.SetActive(false);
        Sword2.SetActive(true);
    }
}
