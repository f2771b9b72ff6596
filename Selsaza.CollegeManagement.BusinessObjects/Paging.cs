/*
 * Page number, page size and total row count, all virtual so subclasses can override them.
 */
namespace Selsaza.CollegeManagement.BusinessObjects
{
    public class Paging
    {
        public virtual int PageNumber { get; set; }
        public virtual int PageSize { get; set; }
        public virtual int TotalRows { get; set; }
    }
}
