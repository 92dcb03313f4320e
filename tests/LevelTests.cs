/*
 * Each test builds a fresh level scene and drives it with the Engine helpers (frames, key taps,
 * trigger and collision events, timed runs). It then checks the state the gameplay components
 * expose: score, keys, lives, animator parameters, played-sound lists, PlayerPrefs keys and the
 * requested scene. xUnit makes a new instance per fact, so the constructor gives every test its
 * own level and cached player. Timed behaviour is checked by bracketing a deadline: one Run stops
 * just short of it and a second Run goes past it.
 */
using System.Collections.Generic;
using System.Threading;
using TMPro;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

public class LevelTests : GameTest
{
    /// <summary>
    /// Built once per test by the constructor and shared by every step of that test.
    /// </summary>
    readonly Level level;
    /// <summary>
    /// Cached as a GameObject because Trigger and Collide take GameObjects, not components.
    /// </summary>
    readonly GameObject player;

    public LevelTests()
    {
        level = Scenes.Level();
        player = level.player.gameObject;
    }

    [Fact]
    public void TouchingACoinAddsItsValueRemovesItAndPlaysItsSoundOnce()
    {
        Engine.Frame();
        Engine.Trigger("OnTriggerEnter2D", player, level.coin.gameObject);
        // One coin is worth 10.
        Assert.Equal(10, level.gameManager.PuntosTotales);
        // Unity's overloaded == reports a destroyed object as null, which is how removal is
        // checked.
        Assert.True(level.coin == null);
        // The played list must hold exactly one entry, the coin's sonido, so the sound fires once.
        Assert.Equal(new[] { level.coin.sonido }, level.sounds.played);
    }

    [Fact]
    public void ChestOpensOnceWithEInsideItAndGivesItsKeysTwoSecondsLater()
    {
        Engine.Frame();
        Animator hint = level.chest.key.GetComponent<Animator>();
        // Outside the chest's trigger, E must leave it shut.
        Engine.Tap(KeyCode.E);
        Assert.False(level.chest.GetComponent<Animator>().GetBool("open"));

        Engine.Trigger("OnTriggerEnter2D", player, level.chest.gameObject);
        // Entering the trigger shows the key hint before any input.
        Assert.True(hint.GetBool("show"));
        Engine.Tap(KeyCode.E);
        // Two taps but a single open sound below, so a second E inside the trigger does nothing.
        Engine.Tap(KeyCode.E);
        Assert.True(level.chest.GetComponent<Animator>().GetBool("open"));
        Assert.Single(level.chest.openChestAudioSource.played);
        Assert.False(hint.GetBool("show"));
        // The HUD entry tagged "Chest key q" shows the one key at once, while the counter waits.
        Assert.Equal("x1", GameObject.FindGameObjectWithTag("Chest key q").GetComponent<TextMeshProUGUI>().text);
        Assert.Equal(0, level.gameManager.LlavesRecogidas);
        // 2.2 seconds runs past the two-second delay, after which LlavesRecogidas goes from 0 to
        // 1.
        Engine.Run(2.2f);
        Assert.Equal(1, level.gameManager.LlavesRecogidas);
    }

    [Fact]
    public void DoorWithAKeyUsesItAndOpens_WithoutOneItStaysShut()
    {
        Door door = level.door;
        Engine.Frame();
        Engine.Trigger("OnTriggerEnter2D", player, door.gameObject);
        Assert.True(door.keyHelp.GetBool("show"));
        Engine.Tap(KeyCode.E);
        // With no key, E plays only doorFail and the door stays shut.
        Assert.Equal(new[] { door.doorFail }, door.audioSource.played);
        Assert.False(door.doorSpriteAnimator.GetBool("open"));

        // One key is granted, and the trigger is entered again before pressing E.
        level.gameManager.SumarLlave(1);
        Engine.Trigger("OnTriggerEnter2D", player, door.gameObject);
        Engine.Tap(KeyCode.E);
        // The played list keeps the earlier doorFail, so success is appended after it.
        Assert.Equal(new[] { door.doorFail, door.doorSuccess }, door.audioSource.played);
        Assert.True(door.doorSpriteAnimator.GetBool("open"));
        // The door's collider becomes a trigger so it no longer blocks.
        Assert.True(door.doorSpriteBoxCollider.isTrigger);
        // Opening uses up the key: 1 becomes 0.
        Assert.Equal(0, level.gameManager.LlavesRecogidas);
    }

    [Fact]
    public void CameraSnapsToTheScreenThatHoldsThePlayer()
    {
        Engine.Frame();
        // At the start the camera sits at y=5; a player at y=29 moves it to y=25, so it jumps
        // between fixed positions rather than following the player.
        Assert.Equal(5, level.camera.transform.position.y);
        level.player.transform.position = new Vector3(0, 29, 0);
        Engine.Frame();
        Assert.Equal(25, level.camera.transform.position.y);
    }

    [Fact]
    public void PlayerMovesAndJumpsFromTheGround_ABombThrowsIt_TheLastLifeReturnsToTheMenu()
    {
        Rigidbody2D body = player.GetComponent<Rigidbody2D>();
        Engine.Press(KeyCode.D);
        Engine.Frame();
        // Holding D gives a positive x velocity within one frame.
        Assert.True(body.velocity.x > 0);
        Engine.Release(KeyCode.D);
        Engine.Tap(KeyCode.Space);
        // Space in the air, before any ground contact, adds no upward speed.
        Assert.Equal(0, body.velocity.y);
        // A contact whose normal points up counts as standing on the ground.
        Engine.Collide(player, level.ground, Vector2.up);
        Engine.Tap(KeyCode.Space);
        Assert.True(body.velocity.y > 0);
        body.velocity = new Vector2(0, 0);
        Engine.Collide(player, level.ground, Vector2.up);
        // After separation the player is airborne again, so the next Space is ignored.
        Engine.Separate(player, level.ground);
        Engine.Tap(KeyCode.Space);
        Assert.Equal(0, body.velocity.y);
        // Landing on the hyena bounces the player, and Space must not change that bounce.
        Engine.Collide(player, level.hyena.gameObject, Vector2.up);
        float bounce = body.velocity.y;
        Engine.Tap(KeyCode.Space);
        Assert.Equal(bounce, body.velocity.y);

        body.velocity = new Vector2(0, 0);
        // A missile hit knocks the player left and up, sets TochedByBomb and leaves 2 lives.
        Engine.Collide(GameObject.FindGameObjectWithTag("Misile"), player, Vector2.up);
        Assert.True(body.velocity.x < 0 && body.velocity.y > 0);
        Assert.True(level.gameManager.TochedByBomb);
        Assert.Equal(2, level.gameManager.vidas);

        Engine.Collide(level.snake.gameObject, player, new Vector2(1, 0));
        // A side hit from the snake takes one more life without leaving the level; the next one
        // takes the last life and requests "Menu".
        Assert.Null(SceneManager.requested);
        Engine.Collide(level.snake.gameObject, player, new Vector2(1, 0));
        Assert.Equal("Menu", SceneManager.requested);
    }

    [Fact]
    public void LandingOnTheSnakeKillsIt_TouchingItFromTheSideCostsALife()
    {
        Animator animator = level.snake.GetComponent<Animator>();
        Engine.Frame();
        // A side contact costs a life and switches the snake to Animation 1.
        Engine.Collide(player, level.snake.gameObject, new Vector2(-1, 0));
        Assert.Equal(2, level.gameManager.vidas);
        Assert.Equal(1, animator.GetInteger("Animation"));

        // Landed on it while its attack still runs: the attack's end keeps the death animation
        Engine.Collide(player, level.snake.gameObject, Vector2.up);
        Assert.Equal(2, level.gameManager.vidas);
        // The dead snake goes kinematic and its collider is disabled, so it can no longer hurt.
        Assert.True(level.snake.GetComponent<Rigidbody2D>().isKinematic);
        Assert.False(level.snake.GetComponent<BoxCollider2D>().enabled);
        // At 0.4 s the death animation (2) is showing; the snake is still there at 1.8 s and gone
        // by 2.2 s.
        Engine.Run(0.4f);
        Assert.Equal(2, animator.GetInteger("Animation"));
        Engine.Run(1.4f);
        Assert.False(level.snake == null);
        Engine.Run(0.4f);
        Assert.True(level.snake == null);
    }

    [Fact]
    public void HyenaRunsTowardThePlayerWithinItsBounds_BitesAndDiesWhenLandedOn()
    {
        Hyena hyena = level.hyena;
        Animator animator = hyena.GetComponent<Animator>();
        Rigidbody2D body = hyena.GetComponent<Rigidbody2D>();
        Engine.Frame();
        // At start it runs (animation 2) toward the player on its left, unflipped (scale 1).
        Assert.Equal(2, animator.GetInteger("animation"));
        Assert.True(body.velocity.x < 0);
        Assert.Equal(1, hyena.transform.localScale.x);
        // At x=11 it is at a bound: it stops and goes idle (0).
        hyena.transform.position = new Vector3(11, 1, 0);
        Engine.Frame();
        Assert.Equal(0, body.velocity.x);
        Assert.Equal(0, animator.GetInteger("animation"));
        // With the player far right at x=30, it runs right and flips to scale -1.
        level.player.transform.position = new Vector3(30, 1, 0);
        Engine.Frame();
        Assert.True(body.velocity.x > 0);
        Assert.Equal(-1, hyena.transform.localScale.x);

        Engine.Collide(player, hyena.gameObject, new Vector2(-1, 0));
        // A side bite costs a life; the landing below costs none.
        Assert.Equal(2, level.gameManager.vidas);
        Engine.Collide(player, hyena.gameObject, Vector2.up);
        Assert.Equal(2, level.gameManager.vidas);
        // The death animation (4) plays by 0.6 s, and the hyena is destroyed by 1.1 s.
        Engine.Run(0.6f);
        Assert.Equal(4, animator.GetInteger("animation"));
        Engine.Run(0.5f);
        Assert.True(hyena == null);

        // Reloading builds a new hyena, which must start running again like the first.
        SceneManager.LoadScene(1);
        Animator next = Scenes.Level().hyena.GetComponent<Animator>();
        Engine.Frame();
        Assert.Equal(2, next.GetInteger("animation"));
    }

    [Fact]
    public void VultureTurnsAtItsBoundsAndDropsMissiles_WhichExplodeOnContact()
    {
        Vulture vulture = level.vulture;
        Rigidbody2D body = vulture.GetComponent<Rigidbody2D>();
        Engine.Frame();
        Assert.True(body.velocity.x < 0);
        // At x=19 it turns right and flips (negative scale); at x=31 it turns back left.
        vulture.transform.position = new Vector3(19, 8, 0);
        Engine.Frame();
        Assert.True(body.velocity.x > 0 && vulture.transform.localScale.x < 0);
        vulture.transform.position = new Vector3(31, 8, 0);
        Engine.Frame();
        Assert.True(body.velocity.x < 0 && vulture.transform.localScale.x > 0);

        // Taken before the run so that the count below can only grow through new drops.
        GameObject misile = GameObject.FindGameObjectWithTag("Misile");
        Engine.Run(2.1f);
        // At least two missiles after 2.1 s means at least one new drop.
        Assert.True(GameObject.FindGameObjectsWithTag("Misile").Length >= 2);
        // Ground contact sets "explote", and the missile is destroyed within 0.6 s.
        Engine.Collide(misile, level.ground, Vector2.up);
        Assert.True(misile.GetComponent<Animator>().GetBool("explote"));
        Engine.Run(0.6f);
        Assert.True(misile == null);
    }

    [Fact]
    public void EachLandingCostsTheBossALifeShownOnItsBar_AtZeroTheFinalAppears()
    {
        Slider slider = level.healthBar.GetComponent<Slider>();
        Engine.Frame();
        // The bar starts full at 100, and the final object is hidden.
        Assert.Equal(100, slider.value);
        Assert.False(level.final.activeSelf);
        List<Color> colors = new List<Color>();
        // Each landing costs a life; after seven the bar reads 12 and its colour has gone green,
        // green, yellow, yellow, yellow, red, red.
        for (int i = 0; i < 7; i++)
        {
            Engine.Collide(player, level.boss.gameObject, Vector2.up);
            colors.Add(level.healthBar.fillImage.color);
        }
        Color green = Color.green, yellow = Color.yellow, red = Color.red;
        Assert.Equal(new[] { green, green, yellow, yellow, yellow, red, red }, colors);
        Assert.Equal(12, slider.value);

        // The eighth landing removes the bar at once; the final appears within 1.1 s as the boss
        // is destroyed.
        Engine.Collide(player, level.boss.gameObject, Vector2.up);
        Assert.True(level.healthBar == null);
        Engine.Run(1.1f);
        Assert.True(level.final.activeSelf);
        Assert.True(level.boss == null);
    }

    [Fact]
    public void BossBallsHurtThePlayerAndBreakOnPlatforms_WallsMakeItJump_LimitsMarkIt()
    {
        // Two frames are needed before a "Deceased ball" exists, spawned left of x=40.
        Engine.Frame();
        Engine.Frame();
        GameObject ball = GameObject.FindGameObjectWithTag("Deceased ball");
        Assert.True(ball.transform.position.x < 40);
        float x = ball.transform.position.x;
        // Real wall time passes here, and the next frame must move the ball more than 0.9 units
        // left.
        Thread.Sleep(300);
        Engine.Frame();
        Assert.True(x - ball.transform.position.x > 0.9f);
        // Hitting a platform destroys the ball without touching lives.
        Engine.Collide(ball, level.ground, Vector2.up);
        Assert.True(ball == null);
        // Spawns a ball at once so that the player hit can be tested without waiting.
        level.boss.InstatiateBallWithoutDelay();
        ball = GameObject.FindGameObjectWithTag("Deceased ball");
        Engine.Collide(ball, player, Vector2.up);
        Assert.True(ball == null);
        // A ball hit costs one life and destroys the ball.
        Assert.Equal(2, level.gameManager.vidas);

        // The wall sensor touching ground sets the boss's vertical velocity to 40.
        Engine.Trigger("OnTriggerEnter2D", level.wallSensor.gameObject, level.ground);
        Assert.Equal(40, level.boss.GetComponent<Rigidbody2D>().velocity.y);
        // Exiting the limits trigger marks the boss as outside; a Stay event clears the mark
        // again.
        Engine.Trigger("OnTriggerExit2D", level.limits.gameObject, level.boss.gameObject);
        Assert.True(level.boss.OutsideOfLimits);
        Engine.Trigger("OnTriggerStay2D", level.limits.gameObject, level.boss.gameObject);
        Assert.False(level.boss.OutsideOfLimits);
    }

    [Fact]
    public void AchievementIsCompletedOnceAndShownForThreeSeconds_TheFirstOnlyWithoutBombs()
    {
        Animator panel = level.achievementPanel.animator;
        Engine.Frame();
        Engine.Trigger("OnTriggerEnter2D", player, level.archivement1.gameObject);
        // Completion is stored as 1 under the "archivement[n]" PlayerPrefs key.
        Assert.Equal(1, PlayerPrefs.GetInt("archivement[1]"));
        Engine.Trigger("OnTriggerEnter2D", player, level.archivement2.gameObject);
        Assert.Equal(1, PlayerPrefs.GetInt("archivement[2]"));
        Assert.True(panel.GetBool("show"));
        // The panel still shows at 2.8 s and is hidden by 3.2 s, bracketing three seconds.
        Engine.Run(2.8f);
        Assert.True(panel.GetBool("show"));
        Engine.Run(0.4f);
        Assert.False(panel.GetBool("show"));
        // Already completed achievements must not show the panel again.
        Engine.Trigger("OnTriggerEnter2D", player, level.archivement2.gameObject);
        Engine.Trigger("OnTriggerEnter2D", player, level.archivement1.gameObject);
        Assert.False(panel.GetBool("show"));

        // Prefs are cleared so that achievement 1 can be tried again, this time after a missile
        // hit.
        PlayerPrefs.DeleteAll();
        Engine.Collide(GameObject.FindGameObjectWithTag("Misile"), player, Vector2.up);
        Engine.Trigger("OnTriggerEnter2D", player, level.archivement1.gameObject);
        // After a bomb hit, achievement 1 stays at 0.
        Assert.Equal(0, PlayerPrefs.GetInt("archivement[1]"));
    }
}
