/*
 * Saves the typed name to PlayerPrefs and hides the entry panel, which later starts hide at once
 * when a name is already stored.
 */
using UnityEngine;
using TMPro;
using UnityEngine.UI;

public class setUsername : MonoBehaviour
{
    public TMP_InputField textInput;
    public GameObject Panel; 

    public void EndEditing()
    {
        Debug.Log("End editing:" + textInput.text);
        PlayerPrefs.SetString("PlayerName", textInput.text);
        Panel.SetActive(false);
    }

    void Start() {
        if (PlayerPrefs.HasKey("PlayerName")) {
            Panel.SetActive(false);
        }
    }
}
