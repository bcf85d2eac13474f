/*
 * Shows or hides the child named Stone, found once in Start, so that child must exist before App
 * or Disapp is called.
 */
using UnityEngine;
public class Toushibing_Stone : MonoBehaviour
{
    GameObject Model_Stone;
    void Start()
    {
        Model_Stone=transform.Find("Stone").gameObject;
    }
    void App()
    {
        Model_Stone.SetActive(true);
    }
    void Disapp()
    {
        Model_Stone.SetActive(false);
    }
}
