/*
 * Adds a branch name and code on top of Department, which itself extends School and Organization,
 * so a Branch object carries the whole chain's fields.
 */
using System.ComponentModel.DataAnnotations;
using Selsaza.CollegeManagement.Common;

namespace Selsaza.CollegeManagement.BusinessObjects
{
   /// <summary>
   /// Validating a Branch also checks the inherited required fields, such as DepartmentName,
   /// SchoolName, Description, OrgName and OwnerName, so a form that fills only BranchName and
   /// BranchCode fails.
   /// </summary>
   public class Branch : Department
    {
       public int BranchId { get; set; } 
       [Required(ErrorMessageResourceName = "BRANCH_NAME_REQUIRED", ErrorMessageResourceType = typeof(ErrorMessages))]
       [Display(Name = "BRANCH_NAME_DISPLAY", ResourceType = typeof(AppMessages))]
       [DataType(System.ComponentModel.DataAnnotations.DataType.Text)]
       [StringLength(45, ErrorMessageResourceName = "BRANCH_NAME_LENGTH", ErrorMessageResourceType = typeof(ErrorMessages))]
       public string BranchName { get; set; }
       [Required(ErrorMessageResourceName = "BRANCH_CODE_REQUIRED", ErrorMessageResourceType = typeof(ErrorMessages))]
       [Display(Name = "BRANCH_CODE_DISPLAY", ResourceType = typeof(AppMessages))]
       [DataType(System.ComponentModel.DataAnnotations.DataType.Text)]
       [StringLength(20, ErrorMessageResourceName = "BRANCH_CODE_LENGTH", ErrorMessageResourceType = typeof(ErrorMessages))]
       public string BranchCode { get; set; }
    }
}
