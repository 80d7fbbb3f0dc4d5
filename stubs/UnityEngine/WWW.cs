// Part of the plain stand-in for the Unity engine: WWW, a real HTTP GET through the proxy that HTTP_PROXY names when the
// request is made (none when it is not set). Frames are simulated, so the constructor waits for the answer: the request
// takes no frame time and runs repeat.
using System;
using System.Net.Http;
using System.Threading.Tasks;

namespace UnityEngine
{
    public class WWW
    {
        private readonly string mUrl;
        private volatile bool mIsDone;
        private string mText = "";
        private string mError;

        public WWW(string url)
        {
            mUrl = url;
            Task.Run(() => Get()).Wait();
        }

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
                string proxy = Environment.GetEnvironmentVariable("HTTP_PROXY");
                using (HttpClient client = new HttpClient(new HttpClientHandler { UseProxy = proxy != null, Proxy = proxy == null ? null : new System.Net.WebProxy(proxy) }))
                using (HttpResponseMessage response = await client.GetAsync(mUrl).ConfigureAwait(false))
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
    }
}
