/*
 * Supplier record pairing an id and an address with a name validated through resource-keyed
 * messages.
 */
using System.ComponentModel.DataAnnotations;

namespace Selsaza.CollegeManagement.BusinessObjects
{
    public class Vendor
    {
        public int VendorId { get; set; }

        /// <summary>
        /// Required and at most 45 characters; failures report the VENDOR_NAME resource messages.
        /// </summary>
        [DataType(DataType.Text)]
        [Display(Name = "VENDOR_NAME_DISPLAY", ResourceType = typeof(Common.AppMessages))]
        [Required(ErrorMessageResourceName = "VENDOR_NAME_REQUIRED", ErrorMessageResourceType = typeof(Common.ErrorMessages))]
        [StringLength(45, ErrorMessageResourceName = "VENDOR_NAME_LENGTH", ErrorMessageResourceType = typeof(Common.ErrorMessages))]
        public string VendorName { get; set; }

        public Address VendorAddress { get; set; }
    }
}
