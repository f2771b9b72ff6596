/*
 * Describes a lab by name and equipment count and ties it to a Block.
 */
using Selsaza.CollegeManagement.Common;
using System.ComponentModel.DataAnnotations;

namespace Selsaza.CollegeManagement.BusinessObjects
{
    public class Lab
    {
        public int LabId { get; set; }

        [Required(ErrorMessageResourceName = "LAB_NAME_REQUIRED", ErrorMessageResourceType = typeof(ErrorMessages))]
        [StringLength(45, ErrorMessageResourceName = "LAB_NAME_LENGTH", ErrorMessageResourceType = typeof(ErrorMessages))]
        [Display(ResourceType = typeof(AppMessages), Name = "LAB_NAME_DISPLAY")]
        [DataType(DataType.Text)]
        public string LabName { get; set; }

        /// <summary>
        /// EquipmentsCount has no Range, so any int, including 0 or a negative value, passes
        /// validation.
        /// </summary>
        [Required(ErrorMessageResourceName = "LAB_EQUIPMENTS_REQUIRED", ErrorMessageResourceType = typeof(ErrorMessages))]
        [Display(ResourceType = typeof(AppMessages), Name = "LAB_EQUIPMENTS_DISPLAY")]
        public int EquipmentsCount { get; set; }

        /// <summary>
        /// Block carries no annotations, so a Lab validates without one.
        /// </summary>
        public Block Block { get; set; }
    }
}
