/*
 * RegisterAuth has an empty body, so calling it configures nothing.
 */
namespace Selsaza.CollegeManagement.Web
{
    public static class AuthConfig
    {
        public static void RegisterAuth()
        {
        }
    }
}
