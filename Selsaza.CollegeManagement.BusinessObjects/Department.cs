/*
 * Adds a department id, name and code to School and is the base of Branch. Both a Department and a
 * Branch must therefore pass the School and Organization rules as well.
 */
using System.ComponentModel.DataAnnotations;
using Selsaza.CollegeManagement.Common;

namespace Selsaza.CollegeManagement.BusinessObjects
{
  public  class Department : School
    {
      public int DeptId { get; set; }
      [Required(ErrorMessageResourceName = "DEPARTMENT_NAME_REQUIRED", ErrorMessageResourceType = typeof(ErrorMessages))]
      [Display(Name = "DEPARTMENT_NAME_DISPLAY", ResourceType = typeof(AppMessages))]
      [DataType(System.ComponentModel.DataAnnotations.DataType.Text)]
      [StringLength(45, ErrorMessageResourceName = "DEPARTMENT_NAME_LENGTH", ErrorMessageResourceType = typeof(ErrorMessages))]
      public string DepartmentName { get; set; }
      /// <summary>
      /// DepartmentCode is capped at 20 characters while DepartmentName allows 45; both fail
      /// Required when empty or whitespace only.
      /// </summary>
      [Required(ErrorMessageResourceName = "DEPARTMENT_CODE_REQUIRED", ErrorMessageResourceType = typeof(ErrorMessages))]
      [Display(Name = "DEPARTMENT_CODE_DISPLAY", ResourceType = typeof(AppMessages))]
      [DataType(System.ComponentModel.DataAnnotations.DataType.Text)]
      [StringLength(20, ErrorMessageResourceName = "DEPARTMENT_CODE_LENGTH", ErrorMessageResourceType = typeof(ErrorMessages))]
      public string DepartmentCode { get; set; }
    }
}
