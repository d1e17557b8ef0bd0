// A stand-in for the Unity engine, not the engine: a texture download as a real HTTP GET, and the
// renderer whose material shows the texture. Textures hold the bytes that came; nothing is decoded.
using System;
using System.Net.Http;
using System.Threading.Tasks;

namespace UnityEngine
{
    public class Texture : Object
    {
    }

    public class Texture2D : Texture
    {
        public byte[] bytes { get; internal set; }
    }

    public class Material
    {
        public Texture mainTexture { get; set; }
    }

    public class MeshRenderer : Component
    {
        public Material material = new Material();
    }
}

namespace UnityEngine.Networking
{
    public class DownloadHandler
    {
    }

    public class DownloadHandlerTexture : DownloadHandler
    {
        public Texture2D texture { get; internal set; }
    }

    public class UnityWebRequestAsyncOperation : AsyncOperation
    {
    }

    public class UnityWebRequest : IDisposable
    {
        private static readonly HttpClient client = new HttpClient { Timeout = TimeSpan.FromSeconds(10) };

        private readonly string url;

        internal UnityWebRequest(string url, DownloadHandler handler)
        {
            this.url = url;
            downloadHandler = handler;
        }

        public DownloadHandler downloadHandler { get; }

        /// <summary>
        /// Nothing answered, or the URL is bad.
        /// </summary>
        public bool isNetworkError { get; private set; }

        /// <summary>
        /// The server answered with a status of 400 or more.
        /// </summary>
        public bool isHttpError { get; private set; }

        public string error { get; private set; }

        /// <summary>
        /// Sends the GET; the operation is done when the answer has come or the request failed.
        /// </summary>
        public UnityWebRequestAsyncOperation SendWebRequest()
        {
            try
            {
                using HttpResponseMessage response = client.Send(new HttpRequestMessage(HttpMethod.Get, url));
                if ((int)response.StatusCode >= 400)
                {
                    isHttpError = true;
                    error = "HTTP/1.1 " + (int)response.StatusCode + " " + response.ReasonPhrase;
                }
                else if (downloadHandler is DownloadHandlerTexture texture)
                {
                    byte[] bytes = response.Content.ReadAsByteArrayAsync().GetAwaiter().GetResult();
                    texture.texture = new Texture2D { bytes = bytes };
                }
            }
            catch (Exception e) when (e is HttpRequestException || e is InvalidOperationException || e is UriFormatException || e is TaskCanceledException || e is ArgumentException)
            {
                isNetworkError = true;
                error = e.Message;
            }
            return new UnityWebRequestAsyncOperation { isDone = true };
        }

        /// <summary>
        /// The answer is read whole in SendWebRequest, so nothing is left to release.
        /// </summary>
        public void Dispose()
        {
        }
    }

    public static class UnityWebRequestTexture
    {
        public static UnityWebRequest GetTexture(string uri)
        {
            return new UnityWebRequest(uri, new DownloadHandlerTexture());
        }
    }
}
