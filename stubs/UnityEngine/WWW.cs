// Part of the plain stand-in for the Unity engine: WWW, a real HTTP GET on a shared HttpClient (which takes its proxy
// from HTTP_PROXY, as .NET does). It runs as a Task; the frame loop polls isDone.
using System;
using System.Net.Http;
using System.Threading.Tasks;

namespace UnityEngine
{
    public class WWW : IDisposable
    {
        private static readonly HttpClient sClient = new HttpClient(new HttpClientHandler { UseProxy = true });

        private readonly string mUrl;
        private volatile bool mIsDone;
        private string mText = "";
        private string mError;

        public WWW(string url)
        {
            mUrl = url;
            Task.Run(() => Get());
        }

        public string url { get { return mUrl; } }

        /// <summary>True once the request has finished, with or without an error.</summary>
        public bool isDone { get { return mIsDone; } }

        /// <summary>The response body ("" until done).</summary>
        public string text { get { return mIsDone ? mText : ""; } }

        /// <summary>Null on success; the message on failure or a non-2xx status.</summary>
        public string error { get { return mIsDone ? mError : null; } }

        private async Task Get()
        {
            try
            {
                using (HttpResponseMessage response = await sClient.GetAsync(mUrl).ConfigureAwait(false))
                {
                    mText = await response.Content.ReadAsStringAsync().ConfigureAwait(false);
                    if (!response.IsSuccessStatusCode)
                        mError = (int)response.StatusCode + " " + response.ReasonPhrase;
                }
            }
            catch (Exception e)
            {
                mError = e.Message;
            }
            mIsDone = true;
        }

        public void Dispose()
        {
        }
    }
}
