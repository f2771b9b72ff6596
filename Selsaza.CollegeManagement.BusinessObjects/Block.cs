/*
 * Describes a building block by name, code and counts of class rooms and labs. It is the base of
 * Class, so every Class also carries these block fields and must pass their checks.
 */
using System.ComponentModel.DataAnnotations;
using Selsaza.CollegeManagement.Common;

namespace Selsaza.CollegeManagement.BusinessObjects
{
    public class Block
    {
        public int Id { get; set; }
        [Required(ErrorMessageResourceName = "BLOCK_NAME_REQUIRED", ErrorMessageResourceType = typeof(ErrorMessages))]
        [Display(Name = "BLOCK_NAME_DISPLAY", ResourceType = typeof(AppMessages))]
        [DataType(System.ComponentModel.DataAnnotations.DataType.Text)]
        [StringLength(45, ErrorMessageResourceName = "BLOCK_NAME_LENGTH", ErrorMessageResourceType = typeof(ErrorMessages))]
        public string BlockName { get; set; }
        /// <summary>
        /// BlockCode allows up to 20 characters, shorter than the 45 allowed for BlockName; an
        /// empty or whitespace-only code fails Required.
        /// </summary>
        [Required(ErrorMessageResourceName = "BLOCK_CODE_REQUIRED", ErrorMessageResourceType = typeof(ErrorMessages))]
        [Display(Name = "BLOCK_CODE_DISPLAY", ResourceType = typeof(AppMessages))]
        [DataType(System.ComponentModel.DataAnnotations.DataType.Text)]
        [StringLength(20, ErrorMessageResourceName = "BLOCK_CODE_LENGTH", ErrorMessageResourceType = typeof(ErrorMessages))]
        public string BlockCode { get; set; }
        /// <summary>
        /// The counts have no Range attribute, and as ints they always satisfy Required, so any
        /// value, zero or negative, passes these annotations.
        /// </summary>
        [Required(ErrorMessageResourceName = "BLOCK_CLASS_COUNT_REQUIRED", ErrorMessageResourceType = typeof(ErrorMessages))]
        [Display(Name = "BLOCK_CLASS_COUNT_DISPLAY", ResourceType = typeof(AppMessages))]
        public int ClassRoomCount { get; set; }
        [Required(ErrorMessageResourceName = "BLOCK_LAB_COUNT_REQUIRED", ErrorMessageResourceType = typeof(ErrorMessages))]
        [Display(Name = "BLOCK_LAB_COUNT_DISPLAY", ResourceType = typeof(AppMessages))]
        public int LabCount { get; set; }
    }
}
