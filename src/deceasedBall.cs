/*
 * A projectile that homes on the player's position, sampling it again every
 * updateTargetPositionInterval ms and moving at a random 3 to 4.5 units per second. It costs a
 * life when it hits the player and vanishes when it hits a platform.
 */
using System.Threading.Tasks;
using UnityEngine;

public class deceasedBall : MonoBehaviour
{
    Transform target;
    Vector3 finalTarget;
    [SerializeField, Range(1000, 5000)]
    int updateTargetPositionInterval = 3000;
    float speed;
    float step;
    void Start()
    {
        target = GameObject.FindGameObjectWithTag("Player").transform;
        speed = UnityEngine.Random.Range(3f, 4.5f);
        UpdateFinalTarget();
    }

    // Update is called once per frame
    void Update()
    {
        step = speed * Time.deltaTime;
        // MoveTowards never overshoots, so the ball halts at the old sample point until the next
        // update.
        transform.position = Vector3.MoveTowards(transform.position, finalTarget, step);
    }

    async void UpdateFinalTarget()
    {
        finalTarget = target.position;
        await Task.Delay(updateTargetPositionInterval);

        UpdateFinalTarget();
    }

    void OnCollisionEnter2D(Collision2D collision)
    {
        if(collision.gameObject.CompareTag("Player")){
            GameManager.Instance.PerderVida();
            Destroy(gameObject);
        }else if(collision.gameObject.CompareTag("Plataformas")){
            Destroy(gameObject);
        }
    }
}
