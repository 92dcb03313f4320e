/*
 * Tracks whether the boss is inside this trigger area: OutsideOfLimits is set when the boss exits
 * and cleared on every physics step while it stays.
 */
using UnityEngine;

public class Deceasedlimits : MonoBehaviour
{
    [SerializeField]
    Deceased deceased;

    void OnTriggerExit2D(Collider2D collision)
    {
        if (collision.gameObject.CompareTag("Deceased"))
        {
            deceased.OutsideOfLimits = true;
        }
    }
    void OnTriggerStay2D(Collider2D collision)
    {
        if (collision.gameObject.CompareTag("Deceased"))
        {
            deceased.OutsideOfLimits = false;
        }
    }
}
