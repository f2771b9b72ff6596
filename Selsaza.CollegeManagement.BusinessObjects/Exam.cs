/*
 * Describes an exam by name and by a scheduled start and end, each checked through data
 * annotations that draw messages and labels from resource classes.
 */
using Selsaza.CollegeManagement.Common;
using System;
using System.ComponentModel.DataAnnotations;

namespace Selsaza.CollegeManagement.BusinessObjects
{
    public class Exam
    {
        public int ExamId { get; set; }

        /// <summary>
        /// The name must be present and no longer than 45 characters; StringLength alone would let
        /// null through.
        /// </summary>
        [Required(ErrorMessageResourceName = "EXAM_NAME_REQUIRED", ErrorMessageResourceType = typeof(ErrorMessages))]
        [StringLength(45, ErrorMessageResourceName = "EXAM_NAME_LENGTH", ErrorMessageResourceType = typeof(ErrorMessages))]
        [Display(ResourceType = typeof(AppMessages), Name = "EXAM_NAME_DISPLAY")]
        [DataType(DataType.Text)]
        public string ExamName { get; set; }

        /// <summary>
        /// DataType.DateTime only hints at how editors render the value; it adds no validation of
        /// its own.
        /// </summary>
        [Required(ErrorMessageResourceName = "EXAM_FROM_REQUIRED", ErrorMessageResourceType = typeof(ErrorMessages))]
        [Display(ResourceType = typeof(AppMessages), Name = "EXAM_FROM_DISPLAY")]
        [DataType(DataType.DateTime)]
        public DateTime ScheduledFrom { get; set; }

        [Required(ErrorMessageResourceName = "EXAM_TO_REQUIRED", ErrorMessageResourceType = typeof(ErrorMessages))]
        [Display(ResourceType = typeof(AppMessages), Name = "EXAM_TO_DISPLAY")]
        [DataType(DataType.DateTime)]
        public DateTime ScheduledTo { get; set; }
    }
}
