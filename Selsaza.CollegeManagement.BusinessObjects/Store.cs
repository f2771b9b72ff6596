/*
 * Describes a store by id and name only.
 */
using Selsaza.CollegeManagement.Common;
using System.ComponentModel.DataAnnotations;

namespace Selsaza.CollegeManagement.BusinessObjects
{
    public class Store
    {
        public int StoreId { get; set; }

        /// <summary>
        /// StringLength lets null through, so Required rejects a missing name; a name over 45
        /// characters fails.
        /// </summary>
        [Required(ErrorMessageResourceName = "STORE_NAME_REQUIRED", ErrorMessageResourceType = typeof(ErrorMessages))]
        [StringLength(45, ErrorMessageResourceName = "STORE_NAME_LENGTH", ErrorMessageResourceType = typeof(ErrorMessages))]
        [Display(ResourceType = typeof(AppMessages), Name = "STORE_NAME_DISPLAY")]
        [DataType(DataType.Text)]
        public string StoreName { get; set; }
    }
}
