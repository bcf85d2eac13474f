/*
 * Fades the black screen out on Start and deactivates it one second later. App plays the fade-in
 * that SceneChange starts before a scene load.
 */
using UnityEngine;

public class BlackScreen : MonoBehaviour
{
    private Animator Ani;

    // Start is called before the first frame update
    void Start()
    {
        Ani = this.GetComponent<Animator>();
        Disapp();
    }

    public void Disapp()
    {
        Ani.Play("黑屏淡出");
        this.Invoke("Active_false",1);
    }

    public void App()
    {
        Ani.Play("黑屏淡入");
    }

    private void Active_false()
    {
        this.gameObject.SetActive(false);
    }
}
