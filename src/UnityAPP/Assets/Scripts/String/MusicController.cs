/*
 * Keeps one music object alive across scene loads and plays, pauses or stops its two AudioSources.
 * Awake counts Music-tagged colliders within 5 units. If there are more than one, this object is
 * destroyed; otherwise DontDestroyOnLoad keeps it.
 */
using UnityEngine;

public class MusicController : MonoBehaviour
{
    private AudioSource[] AU;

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
        // AU[0] is the normal track and AU[1] the boss track, in component order. AU is only
        // filled here, so the Play, Pause and Stop methods need Start to have run first.
        AU = GetComponents<AudioSource>();

    }

    public void Play_Normal()
    {
        AU[0].Play();
    }

    public void Pause_Normal()
    {
        AU[0].Pause();
    }

    public void Stop_Normal()
    {
        AU[0].Stop();
    }

    public void Play_BOSS()
    {
        AU[1].Play();
    }

    public void Pause_BOSS()
    {
        AU[1].Pause();
    }

    public void Stop_BOSS()
    {
        AU[1].Stop();
    }
}
