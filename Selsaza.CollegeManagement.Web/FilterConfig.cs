/*
 * Registers HandleErrorAttribute globally, so unhandled action exceptions render the MVC error
 * view when custom errors are on.
 */
using System.Web.Mvc;

namespace Selsaza.CollegeManagement.Web
{
    public class FilterConfig
    {
        public static void RegisterGlobalFilters(GlobalFilterCollection filters)
        {
            filters.Add(new HandleErrorAttribute());
        }
    }
}
