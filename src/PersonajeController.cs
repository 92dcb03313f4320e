using UnityEngine;

public class PersonajeController : MonoBehaviour
{
    public float velocidad = 5f;
    public float fuerzaSalto = 10f;
    public Vector2 fuerzaExplosion = new Vector2(6f, 8f);
    Rigidbody2D rb;
    bool enSuelo;
    GameObject suelo;

    void Start()
    {
        // Update needs a Rigidbody2D on this object from the first frame on.
        rb = GetComponent<Rigidbody2D>();
    }

    void Update()
    {
        float direccion = 0;
        if (Input.GetKey(KeyCode.LeftArrow) || Input.GetKey(KeyCode.A)) direccion = -1;
        // With both directions held, right wins because it is checked last.
        if (Input.GetKey(KeyCode.RightArrow) || Input.GetKey(KeyCode.D)) direccion = 1;

        rb.velocity = new Vector2(direccion * velocidad, rb.velocity.y);
        if (direccion != 0)
        {
            // Flips the facing but keeps the size: an x scale of 2 becomes -2 when moving left.
            transform.localScale = new Vector3(Mathf.Abs(transform.localScale.x) * direccion, transform.localScale.y, transform.localScale.z);
        }

        if (enSuelo && (Input.GetKeyDown(KeyCode.Space) || Input.GetKeyDown(KeyCode.W) || Input.GetKeyDown(KeyCode.UpArrow)))
        {
            enSuelo = false;
            rb.AddForce(Vector2.up * fuerzaSalto, ForceMode2D.Impulse);
        }
    }

    // La explosión lanza al personaje hacia arriba y hacia atrás
    public void ExplosionMovement()
    {
        // The push is away from the facing: with an x scale of 1 the impulse is (-6, 8).
        rb.AddForce(new Vector2(-transform.localScale.x * fuerzaExplosion.x, fuerzaExplosion.y), ForceMode2D.Impulse);
    }

    void OnCollisionEnter2D(Collision2D collision)
    {
        // Normal hacia arriba: el personaje está encima de lo que toca
        if (collision.GetContact(0).normal.y != 1) return;
        enSuelo = true;
        // Only leaving this same object ends the grounded state.
        suelo = collision.gameObject;

        Hyena hyena = collision.gameObject.GetComponent<Hyena>();
        if (hyena != null) hyena.Die();
        else if (collision.gameObject.CompareTag("Deceased")) collision.gameObject.GetComponent<Deceased>().Die();
        else return;

        // Rebota sobre el enemigo: ya no está en el suelo
        enSuelo = false;
        rb.AddForce(Vector2.up * fuerzaSalto, ForceMode2D.Impulse);
    }

    // Sale de lo que pisaba: cae o se aleja del borde
    void OnCollisionExit2D(Collision2D collision)
    {
        if (collision.gameObject == suelo) enSuelo = false;
    }
}
