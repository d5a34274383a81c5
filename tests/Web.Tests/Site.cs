using System;
using System.Collections.Generic;
using System.Net;
using System.Net.Http;
using Newtonsoft.Json.Linq;

namespace Web.Tests
{
    /// <summary>
    /// Client of the site as start.sh runs it (SOLRIFEN_URL, default http://127.0.0.1:8080). It keeps cookies
    /// and does not follow redirects; a new Site() is logged in as the demo operator.
    /// </summary>
    public class Site : IDisposable
    {
        public static readonly string BaseUrl = Environment.GetEnvironmentVariable("SOLRIFEN_URL") ?? "http://127.0.0.1:8080";
        public const string User = "operator", Password = "<password>";

        private readonly HttpClient client = new HttpClient(new HttpClientHandler { CookieContainer = new CookieContainer(), AllowAutoRedirect = false })
        {
            BaseAddress = new Uri(BaseUrl),
            Timeout = TimeSpan.FromMinutes(2)
        };

        public Site(bool login = true)
        {
            if (login)
                Assert302(LogIn(User, Password), "/Operator");
        }

        public HttpResponseMessage LogIn(string user, string password)
        {
            return Send("/Login/Index", "UserName", user, "Password", password);
        }

        /// <summary>GET, or POST of the given name/value pairs.</summary>
        public HttpResponseMessage Send(string path, params string[] form)
        {
            if (form.Length == 0)
                return client.GetAsync(path).Result;
            var fields = new List<KeyValuePair<string, string>>();
            for (int i = 0; i < form.Length; i += 2)
                fields.Add(new KeyValuePair<string, string>(form[i], form[i + 1]));
            return client.PostAsync(path, new FormUrlEncodedContent(fields)).Result;
        }

        /// <summary>Body of a page that answers 200.</summary>
        public string Page(string path, params string[] form)
        {
            var res = Send(path, form);
            Xunit.Assert.Equal(HttpStatusCode.OK, res.StatusCode);
            return res.Content.ReadAsStringAsync().Result;
        }

        public JToken Json(string path, params string[] form)
        {
            return JToken.Parse(Page(path, form));
        }

        public static void Assert302(HttpResponseMessage res, string location)
        {
            Xunit.Assert.Equal(HttpStatusCode.Found, res.StatusCode);
            Xunit.Assert.StartsWith(location, res.Headers.Location.OriginalString);
        }

        public void Dispose()
        {
            client.Dispose();
        }
    }
}
