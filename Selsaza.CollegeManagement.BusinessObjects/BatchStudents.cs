/*
 * Links one student to one batch by their ids, forming a membership row between Batch and a
 * student record.
 */
using System.ComponentModel.DataAnnotations;
using Selsaza.CollegeManagement.Common;

namespace Selsaza.CollegeManagement.BusinessObjects
{
    public class BatchStudents
    {
        public int Id { get; set; }
        /// <summary>
        /// Both ids are ints, so Required never fails on them, and an id of 0 passes these
        /// annotations.
        /// </summary>
        [Required(ErrorMessageResourceName = "BATCHSTUDENTS_BATCH_REQUIRED", ErrorMessageResourceType = typeof(ErrorMessages))]
        [Display(Name = "BATCHSTUDENTS_BATCH_DISPLAY", ResourceType = typeof(AppMessages))]
        public int BatchId { get; set; }
        [Required(ErrorMessageResourceName = "BATCHSTUDENTS_STUDENT_REQUIRED", ErrorMessageResourceType = typeof(ErrorMessages))]
        [Display(Name = "BATCHSTUDENTS_STUDENT_DISPLAY", ResourceType = typeof(AppMessages))]
        public int StudentId { get; set; }
    }
}
