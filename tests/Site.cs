using System;
using System.Collections.Generic;
using System.Configuration;
using System.Net;
using System.Net.Http;

namespace Selsaza.CollegeManagement.Tests
{
    /// <summary>Requests to the running site, signed in through the sign-in stand-in's headers.</summary>
    static class Site
    {
        static readonly HttpClient Client = new HttpClient(new HttpClientHandler { AllowAutoRedirect = false })
        {
            BaseAddress = new Uri(ConfigurationManager.AppSettings["SiteUrl"])
        };

        public static HttpResponseMessage Send(HttpMethod method, string path, string user = "admin", string roles = "Admin",
            Dictionary<string, string> form = null)
        {
            var request = new HttpRequestMessage(method, path);
            request.Headers.Add("X-SignIn-User", user);
            request.Headers.Add("X-SignIn-Roles", roles);
            if (form != null) request.Content = new FormUrlEncodedContent(form);
            return Client.SendAsync(request).Result;
        }

        public static string Get(string path)
        {
            var response = Send(HttpMethod.Get, path);
            if (response.StatusCode != HttpStatusCode.OK) throw new InvalidOperationException(path + ": " + response.StatusCode);
            return response.Content.ReadAsStringAsync().Result;
        }

        public static string Post(string path, Dictionary<string, string> form)
        {
            var response = Send(HttpMethod.Post, path, form: form);
            if (response.StatusCode != HttpStatusCode.OK) throw new InvalidOperationException(path + ": " + response.StatusCode);
            return response.Content.ReadAsStringAsync().Result;
        }
    }
}
