/*
 * Describes a section as a subtype of Course, so it carries the course's id, name and code
 * alongside its own.
 */
using Selsaza.CollegeManagement.Common;
using System.ComponentModel.DataAnnotations;
using System.Web.Mvc;

namespace Selsaza.CollegeManagement.BusinessObjects
{
    /// <summary>
    /// Inherited annotations still apply, so validating a Section also requires a course name and
    /// code.
    /// </summary>
    public class Section : Course
    {
        public int SectionId { get; set; }

        [Required(ErrorMessageResourceName = "SECTION_NAME_REQUIRED", ErrorMessageResourceType = typeof(ErrorMessages))]
        [StringLength(45, ErrorMessageResourceName = "SECTION_NAME_LENGTH", ErrorMessageResourceType = typeof(ErrorMessages))]
        [Display(ResourceType = typeof(AppMessages), Name = "SECTION_NAME_DISPLAY")]
        public string SectionName { get; set; }
    }
}
