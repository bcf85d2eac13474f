/*
 * Destroys its own GameObject time seconds after Start, 5 by default.
 */
using UnityEngine;
public class Des : MonoBehaviour
{
    public float time=5f;
    void Start()
    {
        Invoke("des",time);
    }
    void des()
    {
        Destroy(this.gameObject);
    }
}
