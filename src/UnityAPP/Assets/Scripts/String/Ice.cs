/*
 * While a Hero- or Enemy-tagged collider stays inside this trigger, its Rigidbody drag is set to 0
 * on every physics step so it slides. Drag is set back to 1 when it leaves.
 */
using UnityEngine;

public class Ice : MonoBehaviour
{
    private void OnTriggerStay(Collider other)
    {
        if (other.CompareTag("Hero"))
        {
            other.GetComponent<Rigidbody>().drag=0;
        }
        if (other.CompareTag("Enemy"))
        {
            other.GetComponent<Rigidbody>().drag = 0;
        }
    }

    private void OnTriggerExit(Collider other)
    {
        if (other.CompareTag("Hero"))
        {
            other.GetComponent<Rigidbody>().drag = 1;
        }
        if (other.CompareTag("Enemy"))
        {
            other.GetComponent<Rigidbody>().drag = 1;
        }
    }
}
