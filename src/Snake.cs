/*
 * An enemy that dies when struck with a contact normal pointing straight down, and otherwise bites
 * the player, costing a life and playing a 350 ms attack animation.
 */
using System.Threading.Tasks;
using UnityEngine;

public class Snake : MonoBehaviour
{
    Animator animator;
    BoxCollider2D boxCollider2D;
    Rigidbody2D rigidbody2D;
    bool died;
    void Start()
    {
        animator = GetComponent<Animator>();
        boxCollider2D = GetComponent<BoxCollider2D>();
        rigidbody2D = GetComponent<Rigidbody2D>();
    }

    async void OnCollisionEnter2D(Collision2D collision)
    {
        // The snake dies only when the first contact normal's y is exactly -1, whatever object it
        // hit; any other player collision counts as a bite.
        if(collision.GetContact(0).normal.y == -1){
            died = true;
            animator.SetInteger("Animation", 2);
            rigidbody2D.isKinematic = true;
            boxCollider2D.enabled = false;

            await Task.Delay(2000);
            Destroy(gameObject);
        }
        else if(collision.gameObject.CompareTag("Player")){
            GameManager.Instance.PerderVida();
            animator.SetInteger("Animation", 1);
            await Task.Delay(350); // Attacking time
            if (!died) animator.SetInteger("Animation", 0);
        }
    }
}
