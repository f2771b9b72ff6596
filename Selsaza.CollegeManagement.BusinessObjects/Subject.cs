/*
 * Describes a subject by name, code, credit count and elective flag, validated through annotations
 * that draw messages and labels from resource classes.
 */
using Selsaza.CollegeManagement.Common;
using System.ComponentModel.DataAnnotations;

namespace Selsaza.CollegeManagement.BusinessObjects
{
    public class Subject
    {
        public int SubjectId { get; set; }

        /// <summary>
        /// Names allow up to 100 characters, more than the 45 allowed for codes.
        /// </summary>
        [Required(ErrorMessageResourceName = "SUBJECT_NAME_REQUIRED", ErrorMessageResourceType = typeof(ErrorMessages))]
        [StringLength(100, ErrorMessageResourceName = "SUBJECT_NAME_LENGTH", ErrorMessageResourceType = typeof(ErrorMessages))]
        [Display(ResourceType = typeof(AppMessages), Name = "SUBJECT_NAME_DISPLAY")]
        [DataType(DataType.Text)]
        public string SubjectName { get; set; }

        [Required(ErrorMessageResourceName = "SUBJECT_CODE_REQUIRED", ErrorMessageResourceType = typeof(ErrorMessages))]
        [StringLength(45, ErrorMessageResourceName = "SUBJECT_CODE_LENGTH", ErrorMessageResourceType = typeof(ErrorMessages))]
        [Display(ResourceType = typeof(AppMessages), Name = "SUBJECT_CODE_DISPLAY")]
        [DataType(DataType.Text)]
        public string SubjectCode { get; set; }

        /// <summary>
        /// Range is inclusive, so 0 and 45 credits pass while -1 or 46 fails; an unset int is 0,
        /// which passes.
        /// </summary>
        [Required(ErrorMessageResourceName = "SUBJECT_CREDITS_REQUIRED", ErrorMessageResourceType = typeof(ErrorMessages))]
        [Range(0, 45, ErrorMessageResourceName = "SUBJECT_CREDITS_MAX_LENGTH", ErrorMessageResourceType = typeof(ErrorMessages))]
        [Display(ResourceType = typeof(AppMessages), Name = "SUBJECT_CREDITS_DISPLAY")]
        public int Credits { get; set; }

        /// <summary>
        /// As a non-nullable bool, an unset value is false rather than null, so Required does not
        /// reject it.
        /// </summary>
        [Required(ErrorMessageResourceName = "SUBJECT_ELECTIVE_REQUIRED", ErrorMessageResourceType = typeof(ErrorMessages))]
        [Display(ResourceType = typeof(AppMessages), Name = "SUBJECT_ELECTIVE_DISPLAY")]
        public bool IsElective { get; set; }
    }
}
