/*
 * Holds a user's personal details: first and last name, date of birth and both parents' names,
 * each required and checked through annotations with resource-based messages and labels, plus the
 * owning Users record.
 */
using Selsaza.CollegeManagement.Common;
using System;
using System.ComponentModel.DataAnnotations;

namespace Selsaza.CollegeManagement.BusinessObjects
{
    public class Profile
    {
        public int ProfileId { get; set; }

        /// <summary>
        /// Every name field here caps at 45 characters; StringLength lets null through, so Required
        /// is what rejects a missing value.
        /// </summary>
        [Required(ErrorMessageResourceName = "PROFILE_FIRST_REQUIRED", ErrorMessageResourceType = typeof(ErrorMessages))]
        [StringLength(45, ErrorMessageResourceName = "PROFILE_FIRST_LENGTH", ErrorMessageResourceType = typeof(ErrorMessages))]
        [Display(ResourceType = typeof(AppMessages), Name = "PROFILE_FIRST_DISPLAY")]
        [DataType(DataType.Text)]
        public string FirstName { get; set; }

        [Required(ErrorMessageResourceName = "PROFILE_LAST_REQUIRED", ErrorMessageResourceType = typeof(ErrorMessages))]
        [StringLength(45, ErrorMessageResourceName = "PROFILE_LAST_LENGTH", ErrorMessageResourceType = typeof(ErrorMessages))]
        [Display(ResourceType = typeof(AppMessages), Name = "PROFILE_LAST_DISPLAY")]
        [DataType(DataType.Text)]
        public string LastName { get; set; }

        /// <summary>
        /// DataType.Date hints that editors should show only the date part and does not validate;
        /// as a DateTime, an unset value is DateTime.MinValue rather than null, so Required does
        /// not reject it.
        /// </summary>
        [Required(ErrorMessageResourceName = "PROFILE_DOB_REQUIRED", ErrorMessageResourceType = typeof(ErrorMessages))]
        [Display(ResourceType = typeof(AppMessages), Name = "PROFILE_DOB_DISPLAY")]
        [DataType(DataType.Date)]
        public DateTime DateOfBirth { get; set; }

        [Required(ErrorMessageResourceName = "PROFILE_FATHER_REQUIRED", ErrorMessageResourceType = typeof(ErrorMessages))]
        [StringLength(45, ErrorMessageResourceName = "PROFILE_FATHER_LENGTH", ErrorMessageResourceType = typeof(ErrorMessages))]
        [Display(ResourceType = typeof(AppMessages), Name = "PROFILE_FATHER_DISPLAY")]
        [DataType(DataType.Text)]
        public string FatherName { get; set; }

        [Required(ErrorMessageResourceName = "PROFILE_MOTHER_REQUIRED", ErrorMessageResourceType = typeof(ErrorMessages))]
        [StringLength(45, ErrorMessageResourceName = "PROFILE_MOTHER_LENGTH", ErrorMessageResourceType = typeof(ErrorMessages))]
        [Display(ResourceType = typeof(AppMessages), Name = "PROFILE_MOTHER_DISPLAY")]
        [DataType(DataType.Text)]
        public string MotherName { get; set; }

        /// <summary>
        /// User carries no annotations, so a Profile validates without one.
        /// </summary>
        public Users User { get; set; }
    }
}
