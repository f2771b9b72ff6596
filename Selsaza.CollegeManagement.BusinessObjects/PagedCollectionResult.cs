/*
 * Adds page number, page size and a total row count to CollectionResult<T>, and derives the page
 * count from them.
 */
using System;

namespace Selsaza.CollegeManagement.BusinessObjects
{
    public class PagedCollectionResult<T> : CollectionResult<T>
    {
        public int PageNumber { get; set; }

        public int PageSize { get; set; }

        public int TotalRows { get; set; }

        public int TotalPages
        {
            get
            {
                // A non-positive row count or page size gives 0 pages and avoids dividing by zero;
                // otherwise decimal division keeps the fraction so Ceiling rounds up, e.g. 45 rows
                // at 10 per page is 4.5, giving 5 pages.
                if ((TotalRows > 0) && (PageSize > 0))
                {
                    return Convert.ToInt32(Math.Ceiling((decimal)TotalRows / (decimal)PageSize));	
                }
                return 0;
            }
        }
    }
}
