// Plain stand-in for Unity's scene manager, UI, TextMeshPro and web request modules: only what src/ calls.
using System.IO;
using System.Linq;
using System.Net.Http;
using System.Threading.Tasks;
using UnityEngine;

namespace UnityEngine.SceneManagement
{
    public static class SceneManager
    {
        // The scene last asked for, by build index or by name, for the host to build.
        public static object requested;

        public static void LoadScene(int sceneBuildIndex) => Load(sceneBuildIndex);
        public static void LoadScene(string sceneName) => Load(sceneName);

        /// <summary>
        /// Unlike Unity, which loads over later frames, this destroys every object at once and
        /// returns an operation already done, with progress 1.
        /// </summary>
        public static AsyncOperation LoadSceneAsync(int sceneBuildIndex)
        {
            Load(sceneBuildIndex);
            return new AsyncOperation { isDone = true, progress = 1 };
        }

        static void Load(object scene)
        {
            requested = scene;
            Engine.objects.ToList().ForEach(Object.Destroy);
        }
    }
}

namespace UnityEngine.UI
{
    public class Slider : Component
    {
        public float value;
    }

    public class Image : Component
    {
        public Color color;
    }

    public class RawImage : Component
    {
        public Texture texture;
    }
}

namespace TMPro
{
    public class TextMeshProUGUI : Component
    {
        public string text = "";
    }

    public class TMP_InputField : Component
    {
        public string text = "";
    }
}

namespace UnityEngine.Networking
{
    public class DownloadHandlerFile
    {
        internal readonly string path;

        public DownloadHandlerFile(string path) => this.path = path;
    }

    public class UnityWebRequest
    {
        readonly string url;
        readonly AsyncOperation operation = new AsyncOperation();
        public DownloadHandlerFile downloadHandler;

        public enum Result { InProgress, Success, ConnectionError, ProtocolError }
        public Result result { get; private set; }
        public string error { get; private set; }

        UnityWebRequest(string url) => this.url = url;

        public static UnityWebRequest Get(string uri) => new UnityWebRequest(uri);

        public bool isDone => operation.isDone;
        public float downloadProgress => operation.progress;

        // Done once the file is written, or once the download failed.
        public AsyncOperation SendWebRequest()
        {
            Task.Run(async () =>
            {
                try
                {
                    File.WriteAllBytes(downloadHandler.path, await new HttpClient().GetByteArrayAsync(url));
                    // Progress stays 0 until the whole body is written, then jumps to 1, where
                    // Unity reports partial download progress.
                    operation.progress = 1;
                    result = Result.Success;
                }
                catch (HttpRequestException e)
                {
                    result = e.StatusCode == null ? Result.ConnectionError : Result.ProtocolError;
                    error = e.Message;
                }
                finally
                {
                    operation.isDone = true;
                }
            });
            return operation;
        }
    }
}
