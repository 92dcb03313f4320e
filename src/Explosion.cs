/*
 * On collision with the player, it costs a life through the GameManager's bomb-hit path and calls
 * the player controller's ExplosionMovement.
 */
using UnityEngine;

public class Explosion : MonoBehaviour
{
    PersonajeController characterController;
    void Start()
    {
        characterController = GameObject.FindGameObjectWithTag("Player").GetComponent<PersonajeController>();
    }

    void OnCollisionEnter2D(Collision2D collision)
    {
        if (collision.gameObject.CompareTag("Player"))
        {
            GameManager.Instance.PerderVidaBomb();
            characterController.ExplosionMovement();
        }
    }
}
