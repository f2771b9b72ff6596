/*
 * Describes a role by id and name.
 */
using Selsaza.CollegeManagement.Common;
using System.ComponentModel.DataAnnotations;

namespace Selsaza.CollegeManagement.BusinessObjects
{
    public class UserRoles
    {
        public int RoleId { get; set; }

        /// <summary>
        /// StringLength lets null through, so Required rejects a missing role name; a name over 45
        /// characters fails.
        /// </summary>
        [Required(ErrorMessageResourceName = "ROLE_NAME_REQUIRED", ErrorMessageResourceType = typeof(ErrorMessages))]
        [StringLength(45, ErrorMessageResourceName = "ROLE_NAME_LENGTH", ErrorMessageResourceType = typeof(ErrorMessages))]
        [Display(ResourceType = typeof(AppMessages), Name = "ROLE_NAME_DISPLAY")]
        [DataType(DataType.Text)]
        public string RoleName { get; set; }
    }
}
