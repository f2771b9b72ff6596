/*
 * Holds one postal and contact record whose attributes drive data-annotation validation and
 * labels. Each Display name and error message is a key looked up in the AppMessages or
 * ErrorMessages resource class, so the shown text comes from resources. Inheriting Paging lets the
 * same object carry page number, page size and total row count when lists are requested.
 */
using System.ComponentModel.DataAnnotations;
using System.Web.Mvc;
using Selsaza.CollegeManagement.Common;


namespace Selsaza.CollegeManagement.BusinessObjects
{
  /// <summary>
  /// Required text fields fail on null, empty or whitespace-only input, while StringLength only
  /// caps length and lets null through. Address2, Phone, Fax and Website have no Required, so they
  /// may be left blank.
  /// </summary>
  public  class Address:Paging
    { 
      public int Id { get; set; }
      /// <summary>
      /// Name takes 1 to 45 characters; a 46-character value fails with the ADDRESS_NAME_LENGTH
      /// message.
      /// </summary>
      [Required(ErrorMessageResourceName = "ADDRESS_NAME_REQUIRED", ErrorMessageResourceType = typeof(ErrorMessages))]
      [Display(Name = "ADDRESS_NAME_DISPLAY", ResourceType = typeof(AppMessages))]
      [DataType(System.ComponentModel.DataAnnotations.DataType.Text)]
      [StringLength(45, ErrorMessageResourceName = "ADDRESS_NAME_LENGTH", ErrorMessageResourceType = typeof(ErrorMessages))]
      public string Name { get; set; }

      [Required(ErrorMessageResourceName = "ADDRESS_ADDRESS1_REQUIRED", ErrorMessageResourceType = typeof(ErrorMessages))]
      [Display(Name = "ADDRESS_ADDRESS1_DISPLAY", ResourceType = typeof(AppMessages))]
      [DataType(System.ComponentModel.DataAnnotations.DataType.Text)]
      [StringLength(45, ErrorMessageResourceName = "ADDRESS_ADDRESS1_LENGTH", ErrorMessageResourceType = typeof(ErrorMessages))]
      public string Address1 { get; set; }
      [Display(Name = "ADDRESS_ADDRESS2_DISPLAY", ResourceType = typeof(AppMessages))]
      [DataType(System.ComponentModel.DataAnnotations.DataType.Text)]
      [StringLength(45, ErrorMessageResourceName = "ADDRESS_ADDRESS2_LENGTH", ErrorMessageResourceType = typeof(ErrorMessages))]
      public string Address2 { get; set; }
      /// <summary>
      /// CityId is an int, so it is never null and Required passes for any number, 0 included.
      /// </summary>
      [Required(ErrorMessageResourceName = "ADDRESS_CITY_REQUIRED", ErrorMessageResourceType = typeof(ErrorMessages))]
      [Display(Name = "ADDRESS_CITY_DISPLAY", ResourceType = typeof(AppMessages))]
      public int CityId { get; set; }
      /// <summary>
      /// Zip is capped at 10 characters, and DataType.Text is only a rendering hint, so letters and
      /// spaces pass as well as digits.
      /// </summary>
      [Required(ErrorMessageResourceName = "ADDRESS_ZIP_REQUIRED", ErrorMessageResourceType = typeof(ErrorMessages))]
      [Display(Name = "ADDRESS_ZIP_DISPLAY", ResourceType = typeof(AppMessages))]
      [DataType(System.ComponentModel.DataAnnotations.DataType.Text)]
      [StringLength(10, ErrorMessageResourceName = "ADDRESS_ZIP_LENGTH", ErrorMessageResourceType = typeof(ErrorMessages))]
      public string Zip { get; set; }
      [Display(Name = "ADDRESS_PHONE_DISPLAY", ResourceType = typeof(AppMessages))]
      [DataType(System.ComponentModel.DataAnnotations.DataType.Text)]
      [StringLength(20, ErrorMessageResourceName = "ADDRESS_PHONE_LENGTH", ErrorMessageResourceType = typeof(ErrorMessages))]
      public string Phone { get; set; }
      /// <summary>
      /// Cell is required and capped at 10 characters, while the optional Phone and Fax allow 20.
      /// </summary>
      [Required(ErrorMessageResourceName = "ADDRESS_CELL_REQUIRED", ErrorMessageResourceType = typeof(ErrorMessages))]
      [Display(Name = "ADDRESS_CELL_DISPLAY", ResourceType = typeof(AppMessages))]
      [DataType(System.ComponentModel.DataAnnotations.DataType.Text)]
      [StringLength(10, ErrorMessageResourceName = "ADDRESS_CELL_LENGTH", ErrorMessageResourceType = typeof(ErrorMessages))]
      public string Cell { get; set; }
      [Display(Name = "ADDRESS_FAX_DISPLAY", ResourceType = typeof(AppMessages))]
      [DataType(System.ComponentModel.DataAnnotations.DataType.Text)]
      [StringLength(20, ErrorMessageResourceName = "ADDRESS_FAX_LENGTH", ErrorMessageResourceType = typeof(ErrorMessages))]
      public string Fax { get; set; }
      /// <summary>
      /// Email is checked only for presence and a length of at most 25, since DataType.Text adds no
      /// address-format check.
      /// </summary>
      [Required(ErrorMessageResourceName = "ADDRESS_EMAIL_REQUIRED", ErrorMessageResourceType = typeof(ErrorMessages))]
      [Display(Name = "ADDRESS_EMAIL_DISPLAY", ResourceType = typeof(AppMessages))]
      [DataType(System.ComponentModel.DataAnnotations.DataType.Text)]
      [StringLength(25, ErrorMessageResourceName = "ADDRESS_EMAIL_LENGTH", ErrorMessageResourceType = typeof(ErrorMessages))]
      public string Email { get; set; }
      [Display(Name = "ADDRESS_WEBSITE_DISPLAY", ResourceType = typeof(AppMessages))]
      [DataType(System.ComponentModel.DataAnnotations.DataType.Text)]
      [StringLength(45, ErrorMessageResourceName = "ADDRESS_WEBSITE_LENGTH", ErrorMessageResourceType = typeof(ErrorMessages))]
      public string Website { get; set; }
    }
}
