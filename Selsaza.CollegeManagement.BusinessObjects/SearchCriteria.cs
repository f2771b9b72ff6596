/*
 * Carries paging values, a text filter and a nullable active flag for a search.
 */
namespace Selsaza.CollegeManagement.BusinessObjects
{
    public class SearchCriteria
    {
        public int PageNumber { get; set; }

        public int PageSize { get; set; }

        public string Filter { get; set; }

        public bool? IsActive { get; set; }
    }
}
