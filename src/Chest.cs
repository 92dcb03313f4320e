/*
 * Lets the player open a chest by pressing E while inside its trigger: it plays the open animation
 * and sound, shows a key-count popup for two seconds and then adds keys to the GameManager. The
 * trigger callbacks set insideTheCollider and toggle the keyboard hint, and Update reads that flag
 * each frame.
 */
using System.Threading.Tasks;
using TMPro;
using UnityEngine;

public class Chest : MonoBehaviour
{
    GameObject ChestKey;
    BoxCollider2D collider2D;
    public GameObject key;
    Animator keyboardAnimator;
    Animator chestKeyAnimator;
    bool insideTheCollider;
    bool chestOpened;
    public AudioSource openChestAudioSource;
    public int quantasLlavesSuma;

    // Start is called before the first frame update
    void Start()
    {
        // Start needs an object tagged "Chest key" with an Animator in the scene, or the
        // GetComponent call fails.
        ChestKey = GameObject.FindGameObjectWithTag("Chest key");
        collider2D = GetComponent<BoxCollider2D>();
        keyboardAnimator = key.GetComponent<Animator>();
        chestKeyAnimator = ChestKey.GetComponent<Animator>();
    }

    // Update is called once per frame
    async void Update()
    {
        if (insideTheCollider && !chestOpened && Input.GetKeyDown(KeyCode.E))
        {
            // Set before the await, so further E presses during the two-second popup cannot open
            // the chest again.
            chestOpened = true;

            GetComponent<Animator>().SetBool("open", true);
            openChestAudioSource.Play();
            keyboardAnimator.SetBool("show", false);

            GameObject.FindGameObjectWithTag("Chest key q").GetComponent<TextMeshProUGUI>().text = "x" + quantasLlavesSuma;

            chestKeyAnimator.SetBool("open", true);
            await Task.Delay(2000);
            chestKeyAnimator.SetBool("open", false);
            // Keys are only added after the popup has closed.
            GameManager.Instance.SumarLlave(quantasLlavesSuma);
        }
    }

    void OnTriggerEnter2D(Collider2D collision)
    {
        if (collision.CompareTag("Player") && !chestOpened)
        {
            keyboardAnimator.SetBool("show", true);
            insideTheCollider = true;
        }
    }

    private void OnTriggerExit2D(Collider2D collision)
    {
        if (collision.CompareTag("Player"))
        {
            keyboardAnimator.SetBool("show", false);
            insideTheCollider = false;
        }
    }
}
