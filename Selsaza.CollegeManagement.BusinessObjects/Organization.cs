/*
 * Describes an organization by name and owner, with an address and a location. It is the base of
 * School, Department and Branch, so its constructor runs for each of them.
 */
using System.ComponentModel.DataAnnotations;
using System.Web.Mvc;
using Selsaza.CollegeManagement.Common;

namespace Selsaza.CollegeManagement.BusinessObjects
{
   public class Organization 
    {
       /// <summary>
       /// Only Location is created here; Address stays null until set, so code reading Address on a
       /// new object must check for null.
       /// </summary>
       public Organization()
       {
           Location = new Location();
       }
        public int OrgId { get; set; }
        /// <summary>
        /// OrgName and OwnerName each take 1 to 45 non-blank characters.
        /// </summary>
        [Required(ErrorMessageResourceName = "ORGANIZATION_NAME_REQUIRED", ErrorMessageResourceType = typeof(ErrorMessages))]
        [Display(Name = "ORGANIZATION_NAME_DISPLAY", ResourceType = typeof(AppMessages))]
        [DataType(System.ComponentModel.DataAnnotations.DataType.Text)]
        [StringLength(45, ErrorMessageResourceName = "ORGANIZATION_NAME_LENGTH", ErrorMessageResourceType = typeof(ErrorMessages))]
        public string OrgName { get; set; }
        [Required(ErrorMessageResourceName = "ORGANIZATION_OWNER_REQUIRED", ErrorMessageResourceType = typeof(ErrorMessages))]
        [Display(Name = "ORGANIZATION_OWNER_DISPLAY", ResourceType = typeof(AppMessages))]
        [DataType(System.ComponentModel.DataAnnotations.DataType.Text)]
        [StringLength(45, ErrorMessageResourceName = "ORGANIZATION_OWNER_LENGTH", ErrorMessageResourceType = typeof(ErrorMessages))]
        public string OwnerName { get; set; }
        public Address Address { get; set; }

        public Location Location { get; set; }
    }
}
