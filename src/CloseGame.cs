/*
 * Two-step quit: the first press of the button or Escape hides the scroll menu and shows the
 * button container. A second press optionally wipes PlayerPrefs, deletes the data-folder files
 * whose names start with "Adventure", and quits.
 */
using UnityEngine;
using System.IO;

public class CloseGame : MonoBehaviour
{
    public Animator ContainerButtons;
    public Animator ScrollMenuView;
    public bool ClearData;
    public void ButtonCloseGame()
    {

        if (!ContainerButtons.GetBool("showing"))
        {
            ScrollMenuView.SetBool("showed", false);
            ContainerButtons.SetBool("showing", true);
        }
        else
        {
            if(ClearData){
                PlayerPrefs.DeleteAll();
            }
            DeleteUpdateFiles();
            Application.Quit();
        }

    }

    void Update()
    {
        if (Input.GetKeyUp(KeyCode.Escape))
        {
            ButtonCloseGame();
        }
    }

    void DeleteUpdateFiles() {
        string filePath = Application.dataPath;
        string deletePattern = "Adventure*";
        // The search is not recursive, so only files directly inside Application.dataPath match.
        string[] filesToDelete = Directory.GetFiles(filePath, deletePattern);
        foreach (string file in filesToDelete)
        {
            File.Delete(file);
            Debug.Log($"Deleted file: {file}");
        }
    }
}
