/*
 * Registration data for a user account, built on the School base type and checked by data
 * annotations whose display names and error texts are looked up by key in the AppMessages and
 * ErrorMessages resources. The user type is kept as a plain int, and UserTypeString turns it into
 * the matching UserType name for display.
 */
using System;
using System.ComponentModel.DataAnnotations;

using Selsaza.CollegeManagement.BusinessObjects.Enums;


namespace Selsaza.CollegeManagement.BusinessObjects
{
    public class Users : School
    {
        public int UserId { get; set; }

        public string EncryptedUserId { get; set; }

        [Required]
        [Display(Name = "REGISTER_NAME_DISPLAY", ResourceType = typeof(Common.AppMessages))]
        public string UserName { get; set; }

        /// <summary>
        /// Must be present and 6 to 100 characters long; the DataType only tells views to render a
        /// masked field.
        /// </summary>
        [Required]
        [StringLength(100, ErrorMessageResourceName = "REGISTER_PASSWORD_LENGTH", ErrorMessageResourceType = typeof(Common.ErrorMessages), MinimumLength = 6)]
        [DataType(DataType.Password)]
        [Display(Name = "REGISTER_PASSWORD_DISPLAY", ResourceType = typeof(Common.AppMessages))]
        public string Password { get; set; }

        /// <summary>
        /// Valid only when equal to Password, so a mistyped confirmation fails model validation.
        /// </summary>
        [DataType(DataType.Password)]
        [Display(Name = "REGISTER_CONFIRM_PASSWORD_DISPLAY", ResourceType = typeof(Common.AppMessages))]
        [Compare("Password", ErrorMessageResourceName = "REGISTER_CONFIRM_PASSWORD_COMPARE", ErrorMessageResourceType = typeof(Common.ErrorMessages))]
        public string ConfirmPassword { get; set; }

        /// <summary>
        /// Required and at most 45 characters; EmailAddress here is a rendering hint, not a format
        /// check.
        /// </summary>
        [Required(ErrorMessageResourceName = "REGISTER_EMAIL_REQUIRED", ErrorMessageResourceType = typeof(Common.ErrorMessages))]
        [StringLength(45, ErrorMessageResourceName = "REGISTER_EMAIL_LENGTH", ErrorMessageResourceType = typeof(Common.ErrorMessages))]
        [Display(Name = "REGISTER_EMAIL_DISPLAY", ResourceType = typeof(Common.AppMessages))]
        [DataType(DataType.EmailAddress)]
        public string Email { get; set; }

        [Display(Name = "REGISTER_USERTYPE_DISPLAY", ResourceType = typeof(Common.AppMessages))]
        [Required(ErrorMessageResourceName = "REGISTER_USERTYPE_REQUIRED", ErrorMessageResourceType = typeof(Common.ErrorMessages))]
        public int UserType { get; set; }

        [DataType(DataType.DateTime)]
        public DateTime RegistrationDate { get; set; }

        [DataType(DataType.Text)]
        public string RegistrationIp { get; set; }

        [Required(ErrorMessageResourceName = "REGISTER_ACTIVE_REQUIRED", ErrorMessageResourceType = typeof(Common.ErrorMessages))]
        [Display(Name = "REGISTER_ACTIVE_DISPLAY", ResourceType = typeof(Common.AppMessages))]
        public bool IsActive { get; set; }

        /// <summary>
        /// Returns empty for zero or below, else the enum name, e.g. 5 gives "Manager"; a number
        /// with no enum member gives null from Enum.GetName.
        /// </summary>
        public string UserTypeString
        {
            get
            {
                if (UserType <= 0)
                {
                    return string.Empty;
                }
                return Enum.GetName(typeof(UserType), UserType);
            }
        }
    }
}
