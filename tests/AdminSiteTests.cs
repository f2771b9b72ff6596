/*
 * Tests the Admin area end to end through Site's Get and Post, which return the response body as a
 * string: pages are matched as text and JSON replies parsed as JObject. The tests rely on seeded
 * data (13 users and some named ones). Tests that change data restore it or re-post the same
 * values, so reruns still pass.
 */
using System.Collections.Generic;
using System.Linq;
using System.Net;
using Newtonsoft.Json.Linq;
using Selsaza.CollegeManagement.Common;
using Xunit;

namespace Selsaza.CollegeManagement.Tests
{
    public class AdminSiteTests
    {
        static JObject Search(string query)
        {
            return JObject.Parse(Site.Get("Admin/User/Search?" + query));
        }

        static JToken User(string userName)
        {
            // Reads both search pages, which 13 users fill as 10 and 3. Single throws if the name
            // is on neither page or appears twice, and users beyond page 2 can't be found.
            return new[] { Search("PageNumber=1"), Search("PageNumber=2") }.SelectMany(r => r["Data"]).Single(u => (string)u["UserName"] == userName);
        }

        [Fact]
        public void OrganizationPageShowsTheOrganizationAndTheCountries()
        {
            var page = Site.Get("Admin/Organization");

            Assert.Contains("value=\"Selsaza College\"", page);
            Assert.Contains(">India</option>", page);
            Assert.Contains(">Nepal</option>", page);
            Assert.Contains(">United States</option>", page);
        }

        [Fact]
        public void PostingAnEmptyOrganizationNameShowsItsMessage()
        {
            var page = Site.Post("Admin/Organization/Update", new Dictionary<string, string> { { "OrgId", "1" }, { "OrgName", "" }, { "OwnerName", "Selsaza Trust" } });

            // The message is HTML-encoded as the page renders it, and must end at a </span>, so
            // only the rendered message element matches.
            Assert.Contains(WebUtility.HtmlEncode(ErrorMessages.ORGANIZATION_NAME_REQUIRED) + "</span>", page);
            Assert.Contains("value=\"Selsaza Trust\"", page);
        }

        [Fact]
        public void SearchPagesTheUsersAndFiltersOnStatus()
        {
            var first = Search("PageNumber=1");
            Assert.True((bool)first["Success"]);
            Assert.Equal(10, first["Data"].Count());
            // 13 users at 10 per page give ceil(13 / 10) = 2 pages, with 3 rows on the second.
            Assert.Equal(13, (int)first["TotalRows"]);
            Assert.Equal(2, (int)first["TotalPages"]);
            Assert.Equal(3, Search("PageNumber=2")["Data"].Count());

            var inactive = Search("PageNumber=1&IsActive=false")["Data"];
            Assert.NotEmpty(inactive);
            Assert.All(inactive, u => Assert.False((bool)u["IsActive"]));
        }

        [Fact]
        public void UpdateUserStatusChangesWhatSearchShows()
        {
            var user = User("neha.student");
            var userId = (string)user["UserId"];

            var result = JObject.Parse(Site.Post("Admin/User/UpdateUserStatus", new Dictionary<string, string> { { "UserId", userId }, { "IsActive", "false" } }));
            Assert.True((bool)result["Success"]);
            Assert.Equal(UserMessages.USER_STATUS_UPDATE_SUCCESS, (string)result["SuccessMessage"]);
            Assert.False((bool)User("neha.student")["IsActive"]);

            // This puts the user back to active for other tests and reruns; the reply isn't
            // checked.
            Site.Post("Admin/User/UpdateUserStatus", new Dictionary<string, string> { { "UserId", userId }, { "IsActive", "true" } });
            Assert.True((bool)User("neha.student")["IsActive"]);
        }

        [Fact]
        public void EditPageShowsTheUserAndTheRolesOrNotFound()
        {
            var page = Site.Get("Admin/User/Update/" + (string)User("ravi.teacher")["EncryptedUserId"]);

            Assert.Contains("value=\"ravi@selsaza.edu\"", page);
            // Splitting on "<option" gives one more piece than there are options. This counts
            // every option on the page, in any select.
            Assert.Equal(7, page.Split(new[] { "<option" }, System.StringSplitOptions.None).Length - 1);
            Assert.Contains("<option selected=\"selected\" value=\"2\">Teacher</option>", page);

            // The test assumes no user has id 99999. Each "/" in the encrypted text becomes "||"
            // because a "/" would split the route's {id} segment.
            var missing = Site.Get("Admin/User/Update/" + CommonLogic.Encrypt("99999").Replace("/", "||"));
            Assert.Contains(UserMessages.RECORD_NOT_FOUND, missing);
            Assert.DoesNotContain("<form", missing);
        }

        [Fact]
        public void SavingAUserReachesTheUserTheEncryptedIdNames()
        {
            var user = User("pooja.student");
            var form = new Dictionary<string, string>
            {
                { "EncryptedUserId", (string)user["EncryptedUserId"] },
                { "UserName", "pooja.student" },
                { "Email", "pooja.k@example.com" },
                { "UserType", "1" },
                { "IsActive", "true" }
            };

            Assert.Contains(UserMessages.USER_UPDATE_SUCCESS, Site.Post("Admin/User/Update", form));
            // Reloading the edit page by the same encrypted id shows that the update reached that
            // user. Reruns post the same email, so the test stays repeatable.
            Assert.Contains("value=\"pooja.k@example.com\"", Site.Get("Admin/User/Update/" + (string)user["EncryptedUserId"]));
        }
    }
}
