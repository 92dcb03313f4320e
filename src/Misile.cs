/*
 * Explodes on any collision: it stops rotating, snaps upright, plays the explode animation and
 * destroys itself half a second later.
 */
using System.Threading.Tasks;
using UnityEngine;

public class Misile : MonoBehaviour
{
    Animator animator;
    Rigidbody2D rb;
    // Start is called before the first frame update
    void Start()
    {
        animator = GetComponent<Animator>();
        rb = GetComponent<Rigidbody2D>();
    }

    void OnCollisionEnter2D(Collision2D collision)
    {
        Explote();
    }

    public async void Explote()
    {
        // Rotation is frozen first so the physics body does not spin the upright explosion again.
        rb.freezeRotation = true;
        gameObject.transform.rotation = Quaternion.identity;
        animator.SetBool("explote", true);
        await Task.Delay(500);
        Destroy(gameObject); 
    }
}
