/*
 * Adds a school id, name and description to Organization and is the base of Department and Branch,
 * so every object down that chain must also supply these.
 */
using System.ComponentModel.DataAnnotations;
using Selsaza.CollegeManagement.Common;

namespace Selsaza.CollegeManagement.BusinessObjects
{
 public  class School : Organization
    {
     public int SchoolId { get; set; }
     [Required(ErrorMessageResourceName = "SCHOOL_NAME_REQUIRED", ErrorMessageResourceType = typeof(ErrorMessages))]
     [Display(Name = "SCHOOL_NAME_DISPLAY", ResourceType = typeof(AppMessages))]
     [DataType(System.ComponentModel.DataAnnotations.DataType.Text)]
     [StringLength(45, ErrorMessageResourceName = "SCHOOL_NAME_LENGTH", ErrorMessageResourceType = typeof(ErrorMessages))]
     public string SchoolName { get; set; }
     /// <summary>
     /// Description allows up to 100 characters, more than the 45 of SchoolName; empty or
     /// whitespace-only text fails Required.
     /// </summary>
     [Required(ErrorMessageResourceName = "SCHOOL_DESC_REQUIRED", ErrorMessageResourceType = typeof(ErrorMessages))]
     [Display(Name = "SCHOOL_DESC_DISPLAY", ResourceType = typeof(AppMessages))]
     [DataType(System.ComponentModel.DataAnnotations.DataType.Text)]
     [StringLength(100, ErrorMessageResourceName = "SCHOOL_DESC_LENGTH", ErrorMessageResourceType = typeof(ErrorMessages))]

     public string Description { get; set; }
    }
}
