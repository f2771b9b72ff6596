namespace Selsaza.CollegeManagement.Web.Resources
{
    /// <summary>
    /// Paths of the views that the controllers name.
    /// </summary>
    public static class Views
    {
        public const string ORGANIZATION_INDEX = "~/Areas/Admin/Views/Organization/Index.cshtml";
        public const string ADMIN_USER_UPDATE = "~/Areas/Admin/Views/User/Update.cshtml";
    }
}
