using UnityEngine;

public class Hero_AniControl : MonoBehaviour
{
    private Hero_Data Data;
    private Animator Ani;

    // Start is called before the first frame update
    void Start()
    {
        Data = GetComponent<Hero_Data>();
        Ani = transform.Find("Model").gameObject.GetComponent<Animator>();
    }

    // Update is called once per frame
    void Update()
    {
        // Copies Hero_Data.State into the Animator every frame.
        Ani.SetInteger("State", Data.State);
    }
}
