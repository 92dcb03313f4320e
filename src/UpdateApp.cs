/*
 * Compares the running build's version with a version string downloaded synchronously, only
 * logging whether a newer one exists.
 */
using UnityEngine;
public class UpdateApp : MonoBehaviour
{
    public static string versionUrl = "https://releases.example/game-release/main/version.txt";

    public static void updateApp() 
    {
        System.Version currentVersion = new System.Version(Application.version);
        Debug.Log(currentVersion.ToString());

        System.Version latestVersion;

        using (System.Net.WebClient client = new System.Net.WebClient())
        latestVersion = new System.Version(client.DownloadString(versionUrl));

        Debug.Log(latestVersion.ToString());
            
        // Parts compare numerically in order, so 1.2 is older than 1.10 and a new version is
        // reported.
        if (currentVersion.CompareTo(latestVersion) < 0)
        {
            Debug.Log("There is a new version to download");
        }
        else
        Debug.Log("You have the last version");
    }
}
