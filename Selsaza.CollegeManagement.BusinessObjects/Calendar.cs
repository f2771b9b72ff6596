/*
 * Describes one calendar day flagged as holiday or not. Through Holidays it also carries
 * HolidayOn, HolidayFor, IsHalfDay and IsPublicHoliday, each with its own required check.
 */
using System;
using System.ComponentModel.DataAnnotations;
using Selsaza.CollegeManagement.Common;

namespace Selsaza.CollegeManagement.BusinessObjects
{
   public class Calendar:Holidays
    {
        public int Id { get; set; }
        [Required(ErrorMessageResourceName = "CALENDAR_DAY_REQUIRED", ErrorMessageResourceType = typeof(ErrorMessages))]
        [Display(Name = "CALENDER_DAY_DISPLAY", ResourceType = typeof(AppMessages))]
        [DataType(DataType.DateTime)]
        public System.DateTime Day { get; set; }
        /// <summary>
        /// IsHoliday is a bool and never null, so Required is met by false as well as true.
        /// </summary>
        [Required(ErrorMessageResourceName = "CALENDAR_IS_HOLIDAY_REQUIRED", ErrorMessageResourceType = typeof(ErrorMessages))]
        [Display(Name = "CALENDAR_IS_HOLIDAY_DISPLAY", ResourceType = typeof(AppMessages))]
        public bool IsHoliday { get; set; }

    }
}
