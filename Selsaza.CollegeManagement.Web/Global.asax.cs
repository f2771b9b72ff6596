/*
 * Sets up the application once at start, in this order: logging, area routes, Web API, global
 * filters, the default MVC route, then authentication.
 */
using System.Web;
using System.Web.Http;
using System.Web.Mvc;
using System.Web.Routing;

namespace Selsaza.CollegeManagement.Web
{
    public class MvcApplication : HttpApplication
    {
        protected void Application_Start()
        {
            log4net.Config.XmlConfigurator.Configure();
            // Area routes are added before the default route, so Admin/... URLs match the area
            // route first.
            AreaRegistration.RegisterAllAreas();
            GlobalConfiguration.Configure(WebApiConfig.Register);
            FilterConfig.RegisterGlobalFilters(GlobalFilters.Filters);
            RouteTable.Routes.MapRoute("Default", "{controller}/{action}/{id}",
                new { controller = "Home", action = "Index", id = UrlParameter.Optional },
                new[] { "Selsaza.CollegeManagement.Web.Controllers" });
            AuthConfig.RegisterAuth();
        }
    }
}
