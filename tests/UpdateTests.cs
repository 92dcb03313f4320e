/*
 * Serve starts a local HttpListener that UpdateApp.versionUrl or a DownloadAndRun url is pointed
 * at, and the tests check the logs and errors lists the update code writes to. Another test checks
 * that the Python engine sends print output and stderr to Unity's log.
 */
using System.IO;
using System.Net;
using Microsoft.Scripting.Hosting;
using UnityEngine;
using Xunit;

public class UpdateTests : GameTest
{
    [Fact]
    public void UpdateCheckLogsWhetherTheServedVersionIsNewer()
    {
        using HttpListener server = Serve("1.2.0"u8.ToArray(), out string url);
        // A served "1.2.0" is newer than "1.1.9" and equal to "1.2.0", so each message appears in
        // one case only.
        UpdateApp.versionUrl = url + "game-release/main/version.txt";
        Application.version = "1.1.9";
        UpdateApp.updateApp();
        Assert.Contains("There is a new version to download", logs);
        Assert.DoesNotContain("You have the last version", logs);
        Application.version = "1.2.0";
        UpdateApp.updateApp();
        Assert.Contains("You have the last version", logs);
    }

    [Fact]
    public void DownloadWritesTheInstallerQuitsAndTriesToStartIt_CloseGameThenDeletesIt()
    {
        byte[] installer = { 77, 90, 0, 1 };
        using HttpListener server = Serve(installer, out string url);
        int quits = 0;
        Application.quitting += () => quits++;
        Application.version = "1.2.0";
        // A 404 response must produce exactly one error starting "Download failed" and no quit;
        // frames are capped at 250 so that a hang fails the test instead of blocking.
        using (Serve("Not found"u8.ToArray(), out string missing, 404))
        {
            new GameObject("Failed updater").AddComponent<DownloadAndRun>().url = missing + "Adventure.exe";
            for (int frame = 0; frame < 250 && errors.Count == 0; frame++) Engine.Frame();
        }
        Assert.StartsWith("Download failed", Assert.Single(errors));
        Assert.Equal(0, quits);
        new GameObject("Updater").AddComponent<DownloadAndRun>().url = url + "Windows%20install/Adventure.exe";
        // Frames run until the download quits the app, again capped at 250.
        for (int frame = 0; frame < 250 && quits == 0; frame++) Engine.Frame();

        // The installer is saved under a name that carries Application.version, with the served
        // bytes unchanged.
        string file = Path.Combine(Application.dataPath, "Adventure update 1.2.0.exe");
        Assert.Equal(installer, File.ReadAllBytes(file));
        Assert.Equal(1, quits);
        // Starting the installer is expected to fail here, which shows up as an error containing
        // "Win32Exception".
        Assert.Contains(errors, e => e.Contains("Win32Exception"));
        CloseGame close = Scenes.Menu().closeGame;
        // Called twice, as the menu's quit needs two steps, and the quit then deletes the
        // downloaded file.
        close.ButtonCloseGame();
        close.ButtonCloseGame();
        Assert.False(File.Exists(file));
    }

    [Fact]
    public void PythonPrintsToDebugLogAndErrorsToLogError_AndImportsUnityEngine()
    {
        ScriptEngine python = UnityPython.CreateEngine();
        // print joins its arguments with a space, writes to stderr go to errors without the
        // newline, and UnityEngine's Debug can be imported and called.
        python.Execute("print('hello')\nprint('two', 2)\nimport sys\nsys.stderr.write('bad\\n')\nfrom UnityEngine import Debug\nDebug.Log('from Python')");
        Assert.Equal(new[] { "hello", "two 2", "from Python" }, logs);
        Assert.Equal(new[] { "bad" }, errors);
    }
}
