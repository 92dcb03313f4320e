/*
 * Downloads an executable into the game's data folder when the object starts, then on success asks
 * the application to quit and launches that file; a failed request is logged and nothing is run.
 */
using System.Collections;
using System.Diagnostics;
using System.IO;
using UnityEngine;
using UnityEngine.Networking;
using Debug = UnityEngine.Debug;

public class DownloadAndRun : MonoBehaviour
{
    public string url = "https://releases.example/game-release/main/Windows%20install/Adventure.exe";

    private string fileName;

    IEnumerator Start()
    {
        // The file name carries the running build's version, so each build saves under its own
        // name.
        fileName = "Adventure update " + Application.version + ".exe";

        UnityWebRequest request = UnityWebRequest.Get(url);
        request.downloadHandler = new DownloadHandlerFile(Path.Combine(Application.dataPath, fileName));
        yield return request.SendWebRequest();

        while (!request.isDone)
        {
            Debug.Log("Download progress: " + request.downloadProgress * 100 + "%");
            yield return null;
        }

        if (request.result != UnityWebRequest.Result.Success)
        {
            Debug.LogError("Download failed: " + request.error);
            yield break;
        }

        Debug.Log("Download complete!");
        Application.Quit();

        Process.Start(Path.Combine(Application.dataPath, fileName));
    }
}
