using UnityEngine;
public class CameraFollow : MonoBehaviour
{
    Transform HeroPos;
    private float MaxX=95;
    private float MinX=0;
    private float z_pos=-6;
    // Start is called before the first frame update
    void Start()
    {
        // Requires an object named "Hero" in the scene when this starts.
        HeroPos=GameObject.Find("Hero").transform;
    }

    // Update is called once per frame
    void Update()
    {
        float x_pos;
        // Clamps the camera's x to the range 0 to 95. The camera stays 1.5 units above the hero,
        // and z is fixed at -6.
        if(HeroPos.position.x<MinX)
            x_pos=MinX;
        else if(HeroPos.position.x>MaxX)
            x_pos=MaxX;
        else x_pos=HeroPos.position.x;
        transform.position=new Vector3(x_pos,HeroPos.position.y+1.5f,z_pos);
    }
}
