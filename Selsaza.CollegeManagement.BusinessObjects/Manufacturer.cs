/*
 * Describes a manufacturer by name, with a reference to its Address.
 */
using Selsaza.CollegeManagement.Common;
using System.ComponentModel.DataAnnotations;

namespace Selsaza.CollegeManagement.BusinessObjects
{
    public class Manufacturer
    {
        public int ManufacturerId { get; set; }

        /// <summary>
        /// StringLength lets null through, so Required is what catches a missing name; a name
        /// longer than 45 characters fails.
        /// </summary>
        [Required(ErrorMessageResourceName = "MANUFACTURER_NAME_REQUIRED", ErrorMessageResourceType = typeof(ErrorMessages))]
        [StringLength(45, ErrorMessageResourceName = "MANUFACTURER_NAME_LENGTH", ErrorMessageResourceType = typeof(ErrorMessages))]
        [Display(ResourceType = typeof(AppMessages), Name = "MANUFACTURER_NAME_DISPLAY")]
        [DataType(DataType.Text)]
        public string Name { get; set; }

        public Address Address { get; set; }
    }
}
