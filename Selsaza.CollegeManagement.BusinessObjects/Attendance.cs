/*
 * Records one attendance entry linking a student id to a day, with paging fields inherited from
 * Paging for list requests.
 */
using System;
using System.ComponentModel.DataAnnotations;
using Selsaza.CollegeManagement.Common;

namespace Selsaza.CollegeManagement.BusinessObjects
{
    public class Attendance:Paging
    {
        public int Id { get; set; }
        [Display(Name = "ATTENDANCE_STUDENT_NAME_DISPLAY", ResourceType = typeof(AppMessages))]
        [Required(ErrorMessageResourceName = "ATTENDANCE_STUDENT_NAME_REQUIRED", ErrorMessageResourceType = typeof(ErrorMessages))]
        public int StudentId { get; set; }
        [Display(Name= "ATTENDANCE_DAY_DISPLAY", ResourceType = typeof(AppMessages))]
        [Required(ErrorMessageResourceName = "ATTENDANCE_DAY_REQUIRED", ErrorMessageResourceType = typeof(ErrorMessages))]
        public System.DateTime Day { get; set; }
        /// <summary>
        /// IsHalfDay is a char with no validation attribute, so any character is accepted, and an
        /// unset value is the null character '\0'.
        /// </summary>
        [Display(Name = "ATTENDANCE_HALF_DAY_DISPLAY", ResourceType = typeof(AppMessages))]
        public char IsHalfDay { get; set; }
    }
}
