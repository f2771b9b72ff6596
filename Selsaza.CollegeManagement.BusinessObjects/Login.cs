/*
 * Tracks a user's sign-in state: the last login and the last attempt, each with a date and IP,
 * plus an attempt counter and an online flag, all tied to a Users record.
 */
using Selsaza.CollegeManagement.Common;
using System;
using System.ComponentModel.DataAnnotations;

namespace Selsaza.CollegeManagement.BusinessObjects
{
    public class Login
    {
        public int LoginId { get; set; }

        /// <summary>
        /// DataType.DateTime is a rendering hint only; it does not validate the value.
        /// </summary>
        [Required(ErrorMessageResourceName = "LOGIN_LOGINDATE_REQUIRED", ErrorMessageResourceType = typeof(ErrorMessages))]
        [Display(ResourceType = typeof(AppMessages), Name = "LOGIN_LOGINDATE_DISPLAY")]
        [DataType(DataType.DateTime)]
        public DateTime LastLoginDate { get; set; }

        /// <summary>
        /// A 45-character limit fits any IPv4 address and the longest textual form of an IPv6
        /// address.
        /// </summary>
        [Required(ErrorMessageResourceName = "LOGIN_IP_REQUIRED", ErrorMessageResourceType = typeof(ErrorMessages))]
        [StringLength(45, ErrorMessageResourceName = "LOGIN_IP_LENGTH", ErrorMessageResourceType = typeof(ErrorMessages))]
        [Display(ResourceType = typeof(AppMessages), Name = "LOGIN_IP_DISPLAY")]
        [DataType(DataType.Text)]
        public string LastLoginIp { get; set; }

        [Required(ErrorMessageResourceName = "LOGIN_ATTEMPTDATE_REQUIRED", ErrorMessageResourceType = typeof(ErrorMessages))]
        [Display(ResourceType = typeof(AppMessages), Name = "LOGIN_ATTEMPTDATE_DISPLAY")]
        [DataType(DataType.DateTime)]
        public DateTime LastLoginAttemptDate { get; set; }

        [Required(ErrorMessageResourceName = "LOGIN_ATTEMPTIP_REQUIRED", ErrorMessageResourceType = typeof(ErrorMessages))]
        [StringLength(45, ErrorMessageResourceName = "LOGIN_ATTEMPTIP_LENGTH", ErrorMessageResourceType = typeof(ErrorMessages))]
        [Display(ResourceType = typeof(AppMessages), Name = "LOGIN_ATTEMPTIP_DISPLAY")]
        [DataType(DataType.Text)]
        public string LastLoginAttemptIp { get; set; }

        /// <summary>
        /// Only Range guards this count, and it is inclusive: 1 through 10 pass, while 11 fails, as
        /// does 0, the default for a new instance.
        /// </summary>
        [Range(1, 10, ErrorMessageResourceName = "LOGIN_ATTEMPTCOUNT_MINLENGTH", ErrorMessageResourceType = typeof(ErrorMessages))]
        [Display(ResourceType = typeof(AppMessages), Name = "LOGIN_ATTEMPTCOUNT_DISPLAY")]
        public int AttemptsCount { get; set; }

        [Required(ErrorMessageResourceName = "LOGIN_ISONLINE_REQUIRED", ErrorMessageResourceType = typeof(ErrorMessages))]
        [Display(ResourceType = typeof(AppMessages), Name = "LOGIN_ISONLINE_DISPLAY")]
        public bool IsOnline { get; set; }

        /// <summary>
        /// User carries no annotations, so validation does not require it.
        /// </summary>
        public Users User { get; set; }
    }
}
