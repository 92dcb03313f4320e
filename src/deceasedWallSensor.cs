/*
 * Makes the boss jump whenever this sensor touches a platform-tagged object.
 */
using UnityEngine;

public class deceasedWallSensor : MonoBehaviour
{
    public Deceased deceased;
    void OnTriggerEnter2D(Collider2D collision)
    {
        if (collision.gameObject.CompareTag("Plataformas"))
        {
            deceased.Jump();
        }
    }
}
