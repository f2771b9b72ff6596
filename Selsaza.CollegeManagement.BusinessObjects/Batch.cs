/*
 * Describes a named batch running between two dates, validated through resource-keyed messages;
 * unlike Address and Attendance, it carries no paging fields.
 */
using System;
using System.ComponentModel.DataAnnotations;
using Selsaza.CollegeManagement.Common;

namespace Selsaza.CollegeManagement.BusinessObjects
{
    public class Batch
    {
        public int Id { get; set; }
        [Required(ErrorMessageResourceName = "BATCH_NAME_REQUIRED", ErrorMessageResourceType = typeof(ErrorMessages))]
        [Display(Name = "BATCH_NAME_DISPLAY", ResourceType = typeof(AppMessages))]
        [StringLength(45, ErrorMessageResourceName = "BATCH_NAME_LENGTH", ErrorMessageResourceType = typeof(ErrorMessages))]
        public string BatchName { get; set; }
        /// <summary>
        /// BatchFrom and BatchTo are DateTime values and never null, so Required is met even by the
        /// default DateTime.MinValue; each date is validated on its own and this class does not
        /// compare them.
        /// </summary>
        [Required(ErrorMessageResourceName = "BATCH_FROM_DATE_REQUIRED", ErrorMessageResourceType = typeof(ErrorMessages))]
        [Display(Name = "BATCH_FROM_DATE_DISPLAY", ResourceType = typeof(AppMessages))]
        public System.DateTime BatchFrom { get; set; }
        [Required(ErrorMessageResourceName = "BATCH_TO_DATE_REQUIRED", ErrorMessageResourceType = typeof(ErrorMessages))]
        [Display(Name = "BATCH_TO_DATE_DISPLAY", ResourceType = typeof(AppMessages))]
        public System.DateTime BatchTo { get; set; }
    }
}
