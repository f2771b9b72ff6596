/*
 * Describes a course as an extension of Branch, adding an id plus a name and a code whose
 * validation messages and labels come from the ErrorMessages and AppMessages resource classes.
 */
using Selsaza.CollegeManagement.Common;
using System.ComponentModel.DataAnnotations;

namespace Selsaza.CollegeManagement.BusinessObjects
{
    public class Course : Branch
    {
        public int CourseId { get; set; }

        /// <summary>
        /// StringLength lets a null value through, so Required is what rejects a missing name; a
        /// 46-character name fails the 45 limit.
        /// </summary>
        [Required(ErrorMessageResourceName = "COURSE_NAME_REQUIRED", ErrorMessageResourceType = typeof(ErrorMessages))]
        [StringLength(45, ErrorMessageResourceName = "COURSE_NAME_LENGTH", ErrorMessageResourceType = typeof(ErrorMessages))]
        [Display(ResourceType = typeof(AppMessages), Name = "COURSE_NAME_DISPLAY")]
        [DataType(DataType.Text)]
        public string CourseName { get; set; }

        /// <summary>
        /// Codes are capped at 20 characters, shorter than the 45 allowed for names.
        /// </summary>
        [Required(ErrorMessageResourceName = "COURSE_CODE_REQUIRED", ErrorMessageResourceType = typeof(ErrorMessages))]
        [StringLength(20, ErrorMessageResourceName = "COURSE_CODE_LENGTH", ErrorMessageResourceType = typeof(ErrorMessages))]
        [Display(ResourceType = typeof(AppMessages), Name = "COURSE_CODE_DISPLAY")]
        [DataType(DataType.Text)]
        public string CourseCode { get; set; }
    }
}
