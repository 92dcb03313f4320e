/*
 * Flies an enemy back and forth between minX and maxX, turning its sprite to face its travel
 * direction. It drops a missile after each random interval; the missile inherits the vulture's
 * velocity and spins according to its facing. TirarBomba starts in Start and reschedules itself
 * after each drop.
 */
using System.Threading.Tasks;
using UnityEngine;

public class Vulture : MonoBehaviour
{
    public float velocity = 5f;
    bool directionLeft = true;
    public float minX;
    public float maxX;
    Rigidbody2D rb;

    public int minIntervalBomb = 500;
    public int maxIntervalBomb = 2001;
    public GameObject misilePrefab;
    // Start is called before the first frame update
    void Start()
    {
        rb = GetComponent<Rigidbody2D>();
        rb.velocity = new Vector2(-velocity, rb.velocity.y);
        TirarBomba();
    }

    // Update is called once per frame
    void Update()
    {
        // The heading only changes after crossing a limit, so between minX and maxX it keeps its
        // last direction.
        if (gameObject.transform.position.x < minX)
        {
            directionLeft = false;
        }
        else if (gameObject.transform.position.x > maxX)
        {
            directionLeft = true;
        }

        if (directionLeft)
        {
            rb.velocity = new Vector2(-velocity, rb.velocity.y);
        }else {
            rb.velocity = new Vector2(velocity, rb.velocity.y);
        }

        Voltear();
    }

    void Voltear(){
        // Moving right makes the x scale negative; moving left or standing still makes it
        // positive.
        gameObject.transform.localScale = rb.velocity.x > 0 ? new Vector2(Mathf.Abs(gameObject.transform.localScale.x) * -1f, gameObject.transform.localScale.y) : new Vector2(Mathf.Abs(gameObject.transform.localScale.x), gameObject.transform.localScale.y);
    }

    bool EstaVolteado(){
        if(gameObject.transform.localScale.x < 0){
            return true;
        }
        return false;
    }

    public async void TirarBomba()
    {
        GameObject misile = Instantiate(misilePrefab, this.gameObject.transform.position, this.gameObject.transform.rotation);
        if (EstaVolteado())
        {
            // When the vulture is flipped (moving right), the missile gets a -45 spin and a
            // positive scale; otherwise it gets +45 and a negative scale.
            misile.GetComponent<Rigidbody2D>().angularVelocity = -45;
            misile.transform.localScale = new Vector2(Mathf.Abs(misile.transform.localScale.x), misile.transform.localScale.y);
        }
        else
        {
            misile.GetComponent<Rigidbody2D>().angularVelocity = 45;
            misile.transform.localScale = new Vector2(Mathf.Abs(misile.transform.localScale.x) * -1f, misile.transform.localScale.y);
        }
        misile.GetComponent<Rigidbody2D>().velocity = rb.velocity;
        // System.Random.Next excludes its upper bound, so the defaults 500 and 2001 give waits of
        // 500 to 2000 ms.
        await Task.Delay(new System.Random().Next(minIntervalBomb, maxIntervalBomb));

        TirarBomba();
    }
}
