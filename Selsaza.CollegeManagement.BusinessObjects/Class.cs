/*
 * Describes a class room with a name and occupant count inside a Block. The Block's BlockName and
 * BlockCode must also pass validation on every Class.
 */
using System.ComponentModel.DataAnnotations;
using Selsaza.CollegeManagement.Common;

namespace Selsaza.CollegeManagement.BusinessObjects
{
 public   class Class : Block
    
    {
     public int ClassId { get; set; }
     [Required(ErrorMessageResourceName = "CLASS_NAME_REQUIRED", ErrorMessageResourceType = typeof(ErrorMessages))]
     [Display(Name = "CLASS_NAME_DISPLAY", ResourceType = typeof(AppMessages))]
     [DataType(System.ComponentModel.DataAnnotations.DataType.Text)]
     [StringLength(45,ErrorMessageResourceName="CLASS_NAME_LENGTH",ErrorMessageResourceType=typeof(ErrorMessages))]
     public string ClassName { get; set; }
     /// <summary>
     /// Occupants is an int without a Range attribute, so Required is always met and 0 or negative
     /// counts pass.
     /// </summary>
     [Required(ErrorMessageResourceName = "CLASS_OCCUPANTS_REQUIRED", ErrorMessageResourceType = typeof(ErrorMessages))]
      [Display(Name = "CLASS_OCCUPANTS_DISPLAY", ResourceType = typeof(AppMessages))]
     public int Occupants { get; set; }
    }

}
