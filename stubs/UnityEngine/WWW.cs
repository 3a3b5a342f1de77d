// Stand-in for the Unity engine: WWW, a real HTTP GET started on construction (yield it in a coroutine to wait).
using System;
using System.Net.Http;
using System.Threading.Tasks;

namespace UnityEngine
{
    public class WWW : CustomYieldInstruction
    {
        static readonly HttpClient client = new HttpClient();
        string body = "", failure;
        volatile bool done;

        public WWW(string url)
        {
            Task.Run(async () =>
            {
                try
                {
                    using (var response = await client.GetAsync(url))
                    {
                        body = await response.Content.ReadAsStringAsync();
                        if (!response.IsSuccessStatusCode) failure = (int)response.StatusCode + " " + response.ReasonPhrase;
                    }
                }
                catch (Exception e)
                {
                    failure = e.Message;
                }
                done = true;
            });
        }

        public bool isDone { get { return done; } }

        public string text { get { return done ? body : ""; } }

        public string error { get { return done ? failure : null; } }

        public override bool keepWaiting { get { return !done; } }
    }
}
