/*
 * Starts the game scene from a button call, or when Space is released while no object tagged Input
 * exists, first playing a fade-out and waiting one second.
 */
using System.Threading.Tasks;
using UnityEngine;
using UnityEngine.SceneManagement;

public class PlayButton : MonoBehaviour
{
    private Animator CrossFade;

    private void Start() {
        CrossFade = GameObject.FindGameObjectWithTag("CrossFade").GetComponent<Animator>();
    }
    public async void LetsPlay()
    {
        CrossFade.SetBool("fadeOut", true);
        await Task.Delay(1000);

        SceneManager.LoadScene(1);
    }

    private void Update() {
        GameObject[] textInput = GameObject.FindGameObjectsWithTag("Input");
        if (Input.GetKeyUp(KeyCode.Space)) {
            if (textInput.Length == 0) {
                LetsPlay();
            }
        }
    }
}
