/*
 * Describes a country by name, code and a one-byte flag. It is the root of the State and City
 * chain, so its Name and Code rules apply to those types too.
 */
using System.ComponentModel.DataAnnotations;
using Selsaza.CollegeManagement.Common;

namespace Selsaza.CollegeManagement.BusinessObjects
{
   public class Country
    {
        public int Id { get; set; }
        [Required(ErrorMessageResourceName = "COUNTRY_NAME_REQUIRED", ErrorMessageResourceType = typeof(ErrorMessages))]
        [Display(Name = "COUNTRY_NAME_DISPLAY", ResourceType = typeof(AppMessages))]
        [DataType(System.ComponentModel.DataAnnotations.DataType.Text)]
        [StringLength(45, ErrorMessageResourceName = "COUNTRY_NAME_LENGTH", ErrorMessageResourceType = typeof(ErrorMessages))]
        public string Name { get; set; }
        /// <summary>
        /// Code takes 1 to 10 non-blank characters, so a 10-character code passes and an
        /// 11-character one fails with COUNTRY_CODE_LENGTH.
        /// </summary>
        [Required(ErrorMessageResourceName = "COUNTRY_CODE_REQUIRED", ErrorMessageResourceType = typeof(ErrorMessages))]
        [Display(Name = "COUNTRY_CODE_DISPLAY", ResourceType = typeof(AppMessages))]
        [DataType(System.ComponentModel.DataAnnotations.DataType.Text)]
        [StringLength(10, ErrorMessageResourceName = "COUNTRY_CODE_LENGTH", ErrorMessageResourceType = typeof(ErrorMessages))]
        public string Code { get; set; }
        /// <summary>
        /// Flag is a byte, holding 0 to 255, with no validation attribute.
        /// </summary>
        [Display(Name = "COUNTRY_FLAG_DISPLAY", ResourceType = typeof(AppMessages))]
        public byte Flag { get; set; }
    }
}
