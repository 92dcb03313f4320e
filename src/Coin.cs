/*
 * When the player touches it, it adds its value to the score, removes the coin and plays its
 * pickup sound.
 */
using UnityEngine;

public class Coin : MonoBehaviour{
    public float valor;
    public AudioClip sonido;
    
    void OnTriggerEnter2D(Collider2D collision)
    {
        if (collision.CompareTag("Player"))
        {
            GameManager.Instance.SumarPuntos(valor);
            Destroy(gameObject);
            AudioManager.Instance.ReproducirSonido(sonido);
        }
    }

}
