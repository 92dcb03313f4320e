/*
 * Opens the door when the player presses E inside its trigger and holds at least one key. Opening
 * spends a key, plays the success sound, animates the door and turns its blocking collider into a
 * trigger so the player can pass. Without keys, only the fail sound plays.
 */
using UnityEngine;

public class Door : MonoBehaviour
{
    public Animator keyHelp;
    public Animator doorSpriteAnimator;
    public BoxCollider2D doorSpriteBoxCollider;
    public AudioClip doorFail;
    public AudioClip doorSuccess;
    public AudioSource audioSource;
    bool insideCollider;
    bool doorOpened;

    void Update()
    {
        if (Input.GetKeyDown(KeyCode.E) && insideCollider && !doorOpened)
        {
            // Cleared before OpenDoor, so after a failed attempt the player must leave and
            // re-enter the trigger to try again.
            insideCollider = false;
            OpenDoor();
        }
    }

    void OnTriggerEnter2D(Collider2D collision)
    {
        if (collision.CompareTag("Player") && !doorOpened)
        {
            keyHelp.SetBool("show", true);
            insideCollider = true;
        }
    }

    void OnTriggerExit2D(Collider2D collision)
    {
        if (collision.CompareTag("Player"))
        {
            keyHelp.SetBool("show", false);
            insideCollider = false;
        }
    }

    void OpenDoor()
    {
        if (GameManager.Instance.LlavesRecogidas > 0)
        {
            GameManager.Instance.RestarLlave();
            audioSource.PlayOneShot(doorSuccess);
            doorSpriteAnimator.SetBool("open", true);
            doorSpriteBoxCollider.isTrigger = true;
            doorOpened = true;
            keyHelp.SetBool("show", false);
        }
        else
        {
            audioSource.PlayOneShot(doorFail);
        }
    }
}
