/*
 * Describes one holiday: its date, a half-day marker, what it is for and whether it is public.
 * Calendar inherits it, so these fields and their checks come with every Calendar object.
 */
using System;
using System.ComponentModel.DataAnnotations;
using Selsaza.CollegeManagement.Common;

namespace Selsaza.CollegeManagement.BusinessObjects
{
   public class Holidays
    {
       public int HolidayId { get; set; }
        /// <summary>
        /// HolidayOn is a DateTime, so Required cannot fail on it, and an unset value stays
        /// DateTime.MinValue.
        /// </summary>
        [Display(Name = "HOLIDAYS_HOLIDAYON_DISPLAY", ResourceType = typeof(AppMessages))]
        [Required(ErrorMessageResourceName = "HOLIDAYS_HOLIDAYON_REQUIRED", ErrorMessageResourceType = typeof(ErrorMessages))]
        [DataType(DataType.DateTime)]
        public System.DateTime HolidayOn { get; set; }
       /// <summary>
       /// IsHalfDay is a char and never null, so this Required check is met by any character,
       /// including the unset '\0'; no set of allowed characters is enforced here.
       /// </summary>
       [Required(ErrorMessageResourceName = "HOLIDAYS_ISHALFDAY_REQUIRED", ErrorMessageResourceType = typeof(ErrorMessages))]
        [Display(Name = "HOLIDAYS_ISHALFDAY_DISPLAY", ResourceType = typeof(AppMessages))]
        public char IsHalfDay { get; set; }
        [Required(ErrorMessageResourceName = "HOLIDAYS_HOLIDAYFOR_REQUIRED", ErrorMessageResourceType = typeof(ErrorMessages))]
        [Display(Name = "HOLIDAYS_HOLIDAYFOR_DISPLAY", ResourceType = typeof(AppMessages))]
        [DataType(System.ComponentModel.DataAnnotations.DataType.Text)]
        [StringLength(45, ErrorMessageResourceName = "HOLIDAYS_HOLIDAYFOR_LENGTH", ErrorMessageResourceType = typeof(ErrorMessages))]

        public string HolidayFor { get; set; }
        [Required(ErrorMessageResourceName = "HOLIDAYS_PUBLIC_REQUIRED", ErrorMessageResourceType = typeof(ErrorMessages))]
        [Display(Name = "HOLIDAYS_PUBLIC_DISPLAY", ResourceType = typeof(AppMessages))]
        public bool IsPublicHoliday { get; set; }
    }
}
