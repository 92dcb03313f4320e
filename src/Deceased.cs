/*
 * Drives a boss that moves toward the player but backs away for two seconds whenever the player is
 * within 5 units on x. It throws homing balls on a repeating timer. Each Die call costs a life,
 * feeds the health bar and ends in death once lives run out. The hurt and die flags stop Update
 * from steering during those phases.
 */
using System.Threading.Tasks;
using UnityEngine;

public class Deceased : MonoBehaviour
{
    [SerializeField, Range(1, 15)]
    int maxLives = 8;
    int currentLives;
    [SerializeField]
    BossHealthBar healthBar;

    [SerializeField, Range(2, 7)]
    float velocity;
    [SerializeField, Range(4, 10)]
    float distanceBetweenPlayer;
    GameObject player;
    Animator animator;
    Rigidbody2D rb;
    bool playerTooNear;
    /// <summary>
    /// Holds the retreat direction chosen when the player came too close; it is reused every frame
    /// until restoreTooNear clears playerTooNear.
    /// </summary>
    int playerTooNearDirection = 1;
    public GameObject ball;

    public bool OutsideOfLimits { get; set; }
    bool hurt;
    bool die;
    bool attacking;

    [SerializeField]
    GameObject final;

    void Start()
    {
        currentLives = maxLives;
        player = GameObject.FindGameObjectWithTag("Player");
        animator = GetComponent<Animator>();
        rb = GetComponent<Rigidbody2D>();
        InstatiateBall();
        UpdateHealthBar();
        final.SetActive(false);
    }

    void Update()
    {
        if (die || hurt) return;
        SetAnimation(2);

        Vector3 playerPosition = player.transform.position;
        Vector3 deceasedPosition = gameObject.transform.position;
        int direction = 1;

        if (playerPosition.x < deceasedPosition.x)
        {
            direction = -1;
        }

        // Within 5 units the direction is flipped to move away: for a player at x=3 and the boss
        // at x=5, direction is -1 and is flipped to +1.
        if (playerPosition.x - deceasedPosition.x < 5f && playerPosition.x - deceasedPosition.x > -5f)
        {
            direction *= -1;
            playerTooNearDirection = direction;
            playerTooNear = true;

            restoreTooNear();
        }

        if (playerTooNear)
        {
            rb.velocity = new Vector2(playerTooNearDirection * velocity, rb.velocity.y);
            // The x scale keeps its size but takes the sign opposite to movement, so moving right
            // (+1) gives a negative scale.
            gameObject.transform.localScale = new Vector2(Mathf.Abs(gameObject.transform.localScale.x) * playerTooNearDirection * -1f, gameObject.transform.localScale.y);
        }
        else
        {
            rb.velocity = new Vector2(direction * velocity, rb.velocity.y);
            gameObject.transform.localScale = new Vector2(Mathf.Abs(gameObject.transform.localScale.x) * direction * -1f, gameObject.transform.localScale.y);
        }
    }

    async void restoreTooNear()
    {
        await Task.Delay(2000);
        playerTooNear = false;
    }

    void RestoreAnimator(){
        animator.SetInteger("animation", 0);
    }
    void SetAnimation(int n)
    {
        RestoreAnimator();
        animator.SetInteger("animation", n);
    }
    void SetDieAnimation()
    {
        RestoreAnimator();
        animator.SetBool("die", true);
    }

    public void Jump()
    {
        // Called by deceasedWallSensor when it touches a platform, giving an upward impulse of 40.
        rb.AddForce(Vector2.up * 40, ForceMode2D.Impulse);
    }
    private async void RestoreAttacking()
    {
        await Task.Delay(1000);
        attacking = false;
    }

    public void InstatiateBallWithoutDelay()
    {
        if (die) return;

        SetAnimation(1);

        GameObject dBall;
        dBall = Instantiate(ball);
        dBall.transform.position = gameObject.transform.position;

        attacking = true;
        RestoreAttacking();
    }

    /// <summary>
    /// Reschedules itself after a 2000 to 2999 ms wait, since integer Random.Range excludes its
    /// maximum; once die is set, each call spawns nothing.
    /// </summary>
    public async void InstatiateBall()
    {
        InstatiateBallWithoutDelay();
        await Task.Delay(Random.Range(2000, 3000));

        InstatiateBall();
    }

    public async void Die()
    {
        currentLives--;
        Debug.LogWarning("Deceased lives: " + currentLives);
        UpdateHealthBar();

        if (currentLives <= 0)
        {
            die = true;
            SetDieAnimation();
            await Task.Delay(1000);
            final.SetActive(true);
            Destroy(gameObject);
            return;
        }

        hurt = true;
        SetAnimation(3);
        await Task.Delay(500); // dolor
        hurt = false;

        // The bound is rolled again on each pass and is 1 or 2, so the first ball always spawns
        // and a second one spawns only if the second roll gives 2.
        for (int i = 0; i < Random.Range(1, 3); i++)
        {
            InstatiateBallWithoutDelay();
        }
    }
    void UpdateHealthBar()
    {
        // Integer division: 5 of 8 lives gives 500 / 8 = 62, which shows yellow with the bar's
        // default thresholds.
        healthBar.SetValue(currentLives * 100 / maxLives);
    }
}
