/*
 * Adds a city name and id to State and Country, so a City also carries the state name and the
 * country's required Name and Code.
 */
using System.ComponentModel.DataAnnotations;
using Selsaza.CollegeManagement.Common;


namespace Selsaza.CollegeManagement.BusinessObjects
{
  public  class City:State
    {
      [Required(ErrorMessageResourceName = "CITY_NAME_REQUIRED", ErrorMessageResourceType = typeof(ErrorMessages))]
      [Display(Name = "CITY_NAME_DISPLAY", ResourceType = typeof(AppMessages))]
      [DataType(System.ComponentModel.DataAnnotations.DataType.Text)]
      [StringLength(45, ErrorMessageResourceName = "CITY_NAME_LENGTH", ErrorMessageResourceType = typeof(ErrorMessages))]
      public string CityName { get; set; }
      public int CityId { get; set; }
    }
}
