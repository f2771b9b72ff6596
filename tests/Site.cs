/*
 * Sends HTTP requests to the site at the SiteUrl app setting, with the user and roles in two
 * request headers. One shared client serves every call, and each call blocks on its result. Get
 * and Post go through Read, which throws on any status other than 200 and otherwise returns the
 * body. Send returns the raw response for tests that check status codes.
 */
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
        /// <summary>
        /// Redirects are not followed, so a redirect shows up as its own status instead of the page
        /// it leads to.
        /// </summary>
        static readonly HttpClient Client = new HttpClient(new HttpClientHandler { AllowAutoRedirect = false })
        {
            BaseAddress = new Uri(ConfigurationManager.AppSettings["SiteUrl"])
        };

        /// <summary>
        /// By default the request signs in as admin with the Admin role. Passing empty strings for
        /// both gives an anonymous request.
        /// </summary>
        public static HttpResponseMessage Send(HttpMethod method, string path, string user = "admin", string roles = "Admin",
            Dictionary<string, string> form = null)
        {
            var request = new HttpRequestMessage(method, path);
            request.Headers.Add("X-SignIn-User", user);
            request.Headers.Add("X-SignIn-Roles", roles);
            // Form content is attached only when given, so a POST with a null form has no body.
            if (form != null) request.Content = new FormUrlEncodedContent(form);
            // .Result blocks until the response arrives, and a failure surfaces wrapped in an
            // AggregateException.
            return Client.SendAsync(request).Result;
        }

        public static string Body(HttpResponseMessage response)
        {
            return response.Content.ReadAsStringAsync().Result;
        }

        public static string Get(string path)
        {
            return Read(HttpMethod.Get, path, null);
        }

        public static string Post(string path, Dictionary<string, string> form)
        {
            return Read(HttpMethod.Post, path, form);
        }

        static string Read(HttpMethod method, string path, Dictionary<string, string> form)
        {
            var response = Send(method, path, form: form);
            // The message carries the path and status, so a failed call names the page.
            if (response.StatusCode != HttpStatusCode.OK) throw new InvalidOperationException(path + ": " + response.StatusCode);
            return Body(response);
        }
    }
}
