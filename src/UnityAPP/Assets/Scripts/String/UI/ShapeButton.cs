/*
 * Makes the Image ignore clicks where its alpha is below 0.1, so only the drawn shape responds.
 */
using UnityEngine;
using UnityEngine.UI;

public class ShapeButton : MonoBehaviour
{
    void Start()
    {
        this.GetComponent<Image>().alphaHitTestMinimumThreshold = 0.1f;
    }
}
