// Stand-in for the Unity engine (UnityEngine): WWW and WWWForm. A WWW with a form makes a real
// HTTP POST of the form's fields with .NET's HttpClient, through the proxy that the standard
// http_proxy setting names, which must be on this machine (the game server stand-in). With no such
// proxy nothing is sent, and error says so.
using System;
using System.Collections.Generic;
using System.Net;
using System.Net.Http;
using System.Threading.Tasks;

namespace UnityEngine
{
    public class WWWForm
    {
        internal readonly List<KeyValuePair<string, string>> fields = new List<KeyValuePair<string, string>>();

        public WWWForm() { }

        public void AddField(string fieldName, string value) { fields.Add(new KeyValuePair<string, string>(fieldName, value)); }

        public void AddField(string fieldName, int i) { AddField(fieldName, i.ToString()); }
    }

    public class WWW : IDisposable
    {
        private readonly Task request;
        private string err, body = "";

        public WWW(string url, WWWForm form)
        {
            string proxy = Environment.GetEnvironmentVariable("http_proxy") ?? Environment.GetEnvironmentVariable("HTTP_PROXY");
            Uri proxyUri;
            if (proxy == null || !Uri.TryCreate(proxy, UriKind.Absolute, out proxyUri) || !proxyUri.IsLoopback)
            {
                err = "Couldn't connect to host: http_proxy does not name a server on this machine";
                request = Task.CompletedTask;
                return;
            }
            request = Post(url, form, proxyUri);
        }

        private async Task Post(string url, WWWForm form, Uri proxy)
        {
            try
            {
                using (var handler = new HttpClientHandler { Proxy = new WebProxy(proxy), UseProxy = true })
                using (var client = new HttpClient(handler) { Timeout = TimeSpan.FromSeconds(10) })
                using (HttpResponseMessage response = await client.PostAsync(url, new FormUrlEncodedContent(form.fields)))
                {
                    body = await response.Content.ReadAsStringAsync();
                    if (!response.IsSuccessStatusCode) err = (int)response.StatusCode + " " + response.ReasonPhrase;
                }
            }
            catch (Exception e)
            {
                err = e.InnerException != null ? e.InnerException.Message : e.Message;
            }
        }

        /// <summary>Host side: true once the answer, or the failure, is in.</summary>
        public bool isDone { get { return request.IsCompleted; } }

        internal void Wait(TimeSpan limit) { request.Wait(limit); }

        public string error { get { return isDone ? err : null; } }

        public string text { get { return isDone ? body : ""; } }

        public void Dispose() { }
    }
}
