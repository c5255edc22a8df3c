// Stand-in for Unity's WWW and WWWForm: a real HTTP request made with .NET. Not the Unity engine.
// The scheme and host of every game URL are replaced by one base URL, the setting JUMPHOBIA_SERVER
// (or WWW.baseUrl), so that every request reaches the level-server stand-in on this machine.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net.Http;
using System.Text;
using System.Threading.Tasks;

namespace UnityEngine
{
    public class WWWForm
    {
        internal readonly List<KeyValuePair<string, string>> fields = new List<KeyValuePair<string, string>>();
        public void AddField(string name, string value) => fields.Add(new KeyValuePair<string, string>(name, value));
        public void AddField(string name, int value) => AddField(name, value.ToString());
        public byte[] data => Encoding.UTF8.GetBytes(string.Join("&", fields.Select(f => Uri.EscapeDataString(f.Key) + "=" + Uri.EscapeDataString(f.Value ?? ""))));
    }

    public class WWW
    {
        static readonly HttpClient client = new HttpClient { Timeout = TimeSpan.FromSeconds(20) };
        public static string baseUrl = Environment.GetEnvironmentVariable("JUMPHOBIA_SERVER") ?? "http://127.0.0.1:8047";
        readonly Task<(string text, string error)> request;
        public string url { get; }

        public WWW(string url) : this(url, null) { }
        public WWW(string url, WWWForm form)
        {
            this.url = url;
            string target = Redirect(url);
            request = Task.Run(async () =>
            {
                try
                {
                    HttpResponseMessage r = form == null ? await client.GetAsync(target)
                        : await client.PostAsync(target, new ByteArrayContent(form.data) { Headers = { { "Content-Type", "application/x-www-form-urlencoded" } } });
                    string body = await r.Content.ReadAsStringAsync();
                    return r.IsSuccessStatusCode ? (body, null) : ("", (int)r.StatusCode + " " + r.ReasonPhrase);
                }
                catch (Exception e) { return ("", e.Message); }
            });
        }

        static string Redirect(string url)
        {
            Uri u = new Uri(url);
            return baseUrl.TrimEnd('/') + u.PathAndQuery;
        }

        public bool isDone => request.IsCompleted;
        public string text => request.Result.text;
        public string error => request.Result.error;
    }
}
