/*
 * Records one student's outcome for an exam subject: a pass flag, a mark and a letter grade, each
 * labelled and checked through resource-based annotations.
 */
using Selsaza.CollegeManagement.Common;
using System.ComponentModel.DataAnnotations;

namespace Selsaza.CollegeManagement.BusinessObjects
{
    public class ExamResult
    {
        public int Id { get; set; }

        public ExamSubject ExamSubject { get; set; }

        /// <summary>
        /// Despite its name, this holds a Users object rather than a numeric id.
        /// </summary>
        public Users StudentId { get; set; }

        [Required(ErrorMessageResourceName = "EXAMRESULT_PASS_REQUIRED", ErrorMessageResourceType = typeof(ErrorMessages))]
        [Display(ResourceType = typeof(AppMessages), Name = "EXAMRESULT_PASS_DISPLAY")]
        public bool Pass { get; set; }

        [Required(ErrorMessageResourceName = "EXAMRESULT_MARK_REQUIRED", ErrorMessageResourceType = typeof(ErrorMessages))]
        [Display(ResourceType = typeof(AppMessages), Name = "EXAMRESULT_MARK_DISPLAY")]
        public int Mark { get; set; }

        /// <summary>
        /// Grade is a single char, so only one-character grades can be stored.
        /// </summary>
        [Required(ErrorMessageResourceName = "EXAMRESULT_GRADE_REQUIRED", ErrorMessageResourceType = typeof(ErrorMessages))]
        [Display(ResourceType = typeof(AppMessages), Name = "EXAMRESULT_GRADE_DISPLAY")]
        public char Grade { get; set; }
    }
}
