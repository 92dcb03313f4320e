/*
 * Toggles a level selector's show animation on click, or when L is pressed with no object tagged
 * Input present, keeping the flag in sync with the Animator.
 */
using UnityEngine;

public class SelectLevel : MonoBehaviour
{
    public Animator levelSelector;
    private bool show = false;
    void Start()
    {
        levelSelector.SetBool("show", show);
    }

    public void Click()
    {
        show = !show;
        levelSelector.SetBool("show", show);
    }

    private void Update()
    {
        GameObject[] textInput = GameObject.FindGameObjectsWithTag("Input");
        if (Input.GetKeyDown(KeyCode.L))
        {
            if (textInput.Length == 0)
            {
                Click();
            }
        }
    }
}
