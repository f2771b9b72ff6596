/*
 * Adds a state id and name to Country and is the base of City, so validating a State or City also
 * requires the country's Name and Code.
 */
using System.ComponentModel.DataAnnotations;
using Selsaza.CollegeManagement.Common;

namespace Selsaza.CollegeManagement.BusinessObjects
{
    public class State : Country
    {
        public int StateId { get; set; }
        [Required(ErrorMessageResourceName = "STATE_NAME_REQUIRED", ErrorMessageResourceType = typeof(ErrorMessages))]
        [Display(Name = "STATE_NAME_DISPLAY", ResourceType = typeof(AppMessages))]
        [DataType(System.ComponentModel.DataAnnotations.DataType.Text)]
        [StringLength(45, ErrorMessageResourceName = "STATE_NAME_LENGTH", ErrorMessageResourceType = typeof(ErrorMessages))]
        public string StateName { get; set; }
    }
}
