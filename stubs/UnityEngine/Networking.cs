// Stand-in for the Unity engine: web requests, made for real through .NET's HttpClient (so the
// standard http_proxy setting applies). Each request completes before its coroutine resumes.
using System;
using System.Collections.Generic;
using System.Net.Http;
using System.Threading.Tasks;

namespace UnityEngine.Networking
{
    /// <summary>
    /// Blocks the calling thread until the response arrives or ten seconds pass, unlike Unity,
    /// which sends in the background with no timeout unless one is set and completes the returned
    /// operation later.
    /// </summary>
    public class AsyncOperation { }

    public class DownloadHandler
    {
        public string text { get; internal set; }
    }

    public class UnityWebRequest
    {
        readonly HttpRequestMessage request;
        public bool chunkedTransfer;
        public bool isNetworkError { get; private set; }
        public bool isHttpError { get; private set; }
        public string error { get; private set; }
        public DownloadHandler downloadHandler { get; } = new DownloadHandler();

        UnityWebRequest(HttpRequestMessage request) { this.request = request; }

        public static UnityWebRequest Post(string uri, Dictionary<string, string> formFields) =>
            new UnityWebRequest(new HttpRequestMessage(HttpMethod.Post, uri) { Content = new FormUrlEncodedContent(formFields) });

        public AsyncOperation SendWebRequest()
        {
            try
            {
                using var client = new HttpClient { Timeout = TimeSpan.FromSeconds(10) };
                using HttpResponseMessage response = client.Send(request);
                downloadHandler.text = response.Content.ReadAsStringAsync().Result;
                isHttpError = !response.IsSuccessStatusCode;
                if (isHttpError) error = $"HTTP/1.1 {(int)response.StatusCode} {response.ReasonPhrase}";
            }
            catch (Exception e) when (e is HttpRequestException || e is TaskCanceledException)
            {
                isNetworkError = true;
                error = e.Message;
            }
            return new AsyncOperation();
        }

        public void Dispose() => request.Dispose();
    }
}

namespace UnityEngine
{
    /// <summary>A GET whose bytes make its texture; done once constructed.</summary>
    public class WWW : IDisposable
    {
        public Texture2D texture { get; }

        public WWW(string url)
        {
            try
            {
                using var client = new System.Net.Http.HttpClient { Timeout = TimeSpan.FromSeconds(10) };
                byte[] bytes = client.GetByteArrayAsync(url).Result;
                texture = new Texture2D($"{new Uri(url).Segments[^1]} ({bytes.Length} bytes)");
            }
            catch (AggregateException e) { Debug.Log(e.InnerException.Message); }
        }

        public void Dispose() { }
    }
}
