/*
 * Uses the same single-instance check as the music controller: Awake counts Music-tagged colliders
 * within 5 units and destroys this object if there are more than one, else keeps it across scene
 * loads. F, G and H play, pause and stop its AudioSource.
 */
using UnityEngine;

public class Test : MonoBehaviour
{
    private AudioSource AU;

    private void Awake()
    {
        int i = 0;
        foreach (Collider Obj in Physics.OverlapSphere(this.transform.position, 5))
        {
            if (Obj.gameObject.CompareTag("Music"))
            {
                i += 1;
            }
        }
        if (i > 1)
        {
            Destroy(this.gameObject);
        }
        else
        {
            DontDestroyOnLoad(this.gameObject);
        }
    }

    void Start()
    {
        AU = GetComponent<AudioSource>();
    }

    void Update()
    {
        if (Input.GetKeyDown(KeyCode.F))
        {
            AU.Play();
        }
        if (Input.GetKeyDown(KeyCode.G))
        {
            AU.Pause();
        }
        if (Input.GetKeyDown(KeyCode.H))
        {
            AU.Stop();
        }
    }
}
