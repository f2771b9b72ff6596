/*
 * Checks the running site over HTTP through Site. The states lookup must return JSON, and of the
 * identities tried, only SuperAdmin may use the admin user search. An unhandled error must show
 * the error view with status 500, and paths under api must be answered by Web API. The expected
 * data assumes country 2 has exactly two states, in the given order.
 */
using System.Linq;
using System.Net;
using System.Net.Http;
using Newtonsoft.Json.Linq;
using Xunit;

namespace Selsaza.CollegeManagement.Tests
{
    public class SiteTests
    {
        [Fact]
        public void StatesOfACountryComeAsJson()
        {
            // Posted with no form, since the country key travels in the path.
            var states = JArray.Parse(Site.Post("Location/GetStatesByCountryId/2", null));

            Assert.Equal(new[] { "California", "Texas" }, states.Select(s => (string)s["StateName"]));
            // Each state's Id is its country key, so every entry must read 2.
            Assert.All(states, s => Assert.Equal(2, (int)s["Id"]));
        }

        [Fact]
        public void AdminPagesRefuseAnonymousAndOtherRoles()
        {
            // Because redirects are not followed, the 401 is seen directly for both the anonymous
            // and the Teacher request.
            Assert.Equal(HttpStatusCode.Unauthorized, Site.Send(HttpMethod.Get, "Admin/User/Search?PageNumber=1", user: "", roles: "").StatusCode);
            Assert.Equal(HttpStatusCode.Unauthorized, Site.Send(HttpMethod.Get, "Admin/User/Search?PageNumber=1", user: "ravi", roles: "Teacher").StatusCode);

            var response = Site.Send(HttpMethod.Get, "Admin/User/Search?PageNumber=1", user: "root", roles: "SuperAdmin");
            Assert.Equal(HttpStatusCode.OK, response.StatusCode);
            Assert.True((bool)JObject.Parse(Site.Body(response))["Success"]);
        }

        [Fact]
        public void UnhandledErrorShowsTheErrorView()
        {
            // Uses the default admin identity, so the request passes sign-in and the 500 comes
            // from handling it.
            var response = Site.Send(HttpMethod.Get, "Admin/User/Update");

            Assert.Equal(HttpStatusCode.InternalServerError, response.StatusCode);
            Assert.Contains("An error occurred while processing your request.", Site.Body(response));
        }

        [Fact]
        public void ApiRouteIsServedByWebApi()
        {
            var response = Site.Send(HttpMethod.Get, "api/anything");

            Assert.Equal(HttpStatusCode.NotFound, response.StatusCode);
            // This text is Web API's own not-found wording, which tells it apart from an MVC 404
            // page.
            Assert.Contains("No HTTP resource was found", Site.Body(response));
        }
    }
}
