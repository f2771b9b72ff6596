// Sign-in stand-in, not a real sign-in service: every request is signed in as the user and roles
// named in appSettings "SignIn.User" and "SignIn.Roles" (comma-separated; an empty user means
// anonymous). A request may name another user and roles in the headers X-SignIn-User and
// X-SignIn-Roles, so that tests can try anonymous and other-role requests.
using System;
using System.Configuration;
using System.Linq;
using System.Security.Principal;
using System.Web;

namespace Selsaza.CollegeManagement.Stubs.SignIn
{
    public class SignInModule : IHttpModule
    {
        public void Init(HttpApplication context)
        {
            context.AuthenticateRequest += (sender, e) => SignIn(((HttpApplication)sender).Context);
        }

        private static void SignIn(HttpContext context)
        {
            var user = context.Request.Headers["X-SignIn-User"] ?? ConfigurationManager.AppSettings["SignIn.User"];
            var roles = context.Request.Headers["X-SignIn-User"] != null
                ? context.Request.Headers["X-SignIn-Roles"]
                : ConfigurationManager.AppSettings["SignIn.Roles"];
            if (string.IsNullOrEmpty(user)) return;

            var roleNames = (roles ?? string.Empty).Split(new[] { ',' }, StringSplitOptions.RemoveEmptyEntries).Select(r => r.Trim()).ToArray();
            context.User = new GenericPrincipal(new GenericIdentity(user, "SignInStandIn"), roleNames);
        }

        public void Dispose()
        {
        }
    }
}
