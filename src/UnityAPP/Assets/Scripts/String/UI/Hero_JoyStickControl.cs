/*
 * Uses a ScrollRect as a horizontal joystick. Each frame it maps the content's x offset to dir,
 * then clamps the content's x and y to a square around the centre.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public class Hero_JoyStickControl: ScrollRect
{
    public int dir;
    private float radius;
    private float workrange;
    private float stickrange;

    protected override void Start()
    {
        // The ranges scale with the viewport width. For example, width 200 gives radius 100, a
        // dead zone of 12.5 and a clamp of 20.
        radius = viewport.rect.width/2;
        workrange = radius / 8;
        stickrange = radius / 5;
    }

    void Update()
    {
        WorkDetect();
        StickStrain();
    }

    void WorkDetect()
    {
        // dir is 1 past +workrange, -1 past -workrange and 0 inside the dead zone.
        if (content.localPosition.x > workrange) { dir= 1; } else if (content.localPosition.x < -workrange) { dir= -1; } else { dir = 0; }
    }

    void StickStrain()
    {
        if (content.localPosition.x > stickrange ) { content.localPosition = new Vector3(stickrange, content.localPosition.y, content.localPosition.z); }
        else if (content.localPosition.x < -stickrange) { content.localPosition = new Vector3(-stickrange, content.localPosition.y, content.localPosition.z); }
        if (content.localPosition.y > stickrange) { content.localPosition = new Vector3(content.localPosition.x, stickrange, content.localPosition.z); }
        else if (content.localPosition.y < -stickrange) { content.localPosition = new Vector3(content.localPosition.x, -stickrange, content.localPosition.z); }
    }
}
