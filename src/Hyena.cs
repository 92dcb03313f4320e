/*
 * Moves an enemy along x toward the player within minX and maxX, bites on contact to take a player
 * life, and then stays still for 2.5 seconds. When Die is called, it plays a death animation and
 * destroys itself. The attacking and died flags gate Update, which otherwise zeroes horizontal
 * velocity.
 */
using System.Xml.Serialization;
using UnityEngine;

public class Hyena : MonoBehaviour
{
    public float Velocidad;
    GameObject Character;
    Animator _animator;
    Transform thisTransform;
    Rigidbody2D rigidbody;

    bool attacking;

    public static Hyena Instance { get; private set; }

    public float minX;
    public float maxX;

    bool died;
    BoxCollider2D boxCollider;

    // Start is called before the first frame update
    void Start()
    {
        Character = GameObject.FindGameObjectWithTag("Player");
        _animator = gameObject.GetComponent<Animator>();
        thisTransform = gameObject.GetComponent<Transform>();
        rigidbody = gameObject.GetComponent<Rigidbody2D>();
        boxCollider = gameObject.GetComponent<BoxCollider2D>();
    }

    // Update is called once per frame
    void Update()
    {
        if (!attacking && !died)
        {

            // There is a 1.3 dead zone on each side: with the player at x=0 and the hyena at x=2,
            // 1.3 < 2 holds, so it walks left; at x=1 neither test holds.
            if (Character.transform.position.x + 1.3f < thisTransform.position.x)
            {
                // Past minX it stops and sets animation 0 instead of moving further left.
                if (thisTransform.position.x < minX)
                {
                    Debug.LogError("Don't move");
                    _animator.SetInteger("animation", 0);
                    rigidbody.velocity = new Vector2(0, rigidbody.velocity.y);
                }
                else
                {
                    Debug.Log("Move");
                    rigidbody.velocity = new Vector2(-1 * Velocidad, rigidbody.velocity.y);
                    _animator.SetInteger("animation", 2);
                    // Scale x is set to exactly 1 when moving left and -1 when moving right.
                    thisTransform.localScale = new Vector3(1, thisTransform.localScale.y, thisTransform.localScale.z);
                }
            }
            else if (Character.transform.position.x - 1.3f > thisTransform.position.x)
            {
                if (thisTransform.position.x > maxX)
                {
                    Debug.LogError("Don't move");
                    _animator.SetInteger("animation", 0);
                    rigidbody.velocity = new Vector2(0, rigidbody.velocity.y);
                }
                else
                {
                    Debug.Log("Move");
                    rigidbody.velocity = new Vector2(1 * Velocidad, rigidbody.velocity.y);
                    _animator.SetInteger("animation", 2);
                    thisTransform.localScale = new Vector3(-1, thisTransform.localScale.y, thisTransform.localScale.z);
                }
            }
            else
            {
                // Inside the dead zone the method returns without setting velocity, so the hyena
                // keeps the velocity it already had.
                Debug.LogError("ERROR WITH HIENA MOVEMENT");
                return;
            }

        }else {
            rigidbody.velocity = new Vector2(0, rigidbody.velocity.y);
        }
    }

    async void OnCollisionEnter2D(Collision2D collision)
    {
        if (collision.gameObject.CompareTag("Player") && !died)
        {

            // attacking freezes movement through the 500 + 2000 ms of the bite; died is checked
            // again after the first wait, so a death during the bite keeps its animation.
            attacking = true;
            GameManager.Instance.PerderVida();
            _animator.SetInteger("animation", 0);
            _animator.SetInteger("animation", 1);
            await System.Threading.Tasks.Task.Delay(500);
            if (!died) _animator.SetInteger("animation", 0);
            await System.Threading.Tasks.Task.Delay(2000);
            attacking = false;
        }
    }

    public async void Die()
    {
        died = true;
        _animator.SetInteger("animation", 4);
        // With the collider disabled, zeroing gravity keeps the body from falling during the
        // one-second death animation.
        rigidbody.gravityScale = 0;
        boxCollider.enabled = false;
        await System.Threading.Tasks.Task.Delay(1000);
        Destroy(gameObject);
    }
}
