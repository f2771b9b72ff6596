/*
 * Describes a stock item by name, code, quantity and price, with references to its Vendor and
 * Manufacturer; annotations supply validation and resource-based labels.
 */
using Selsaza.CollegeManagement.Common;
using System.ComponentModel.DataAnnotations;

namespace Selsaza.CollegeManagement.BusinessObjects
{
    public class Item
    {
        public int ItemId { get; set; }

        [Required(ErrorMessageResourceName = "ITEM_NAME_REQUIRED", ErrorMessageResourceType = typeof(ErrorMessages))]
        [StringLength(45, ErrorMessageResourceName = "ITEM_NAME_LENGTH", ErrorMessageResourceType = typeof(ErrorMessages))]
        [Display(ResourceType = typeof(AppMessages), Name = "ITEM_NAME_DISPLAY")]
        [DataType(DataType.Text)]
        public string ItemName { get; set; }

        /// <summary>
        /// The code shares the name's 45-character limit.
        /// </summary>
        [Required(ErrorMessageResourceName = "ITEM_CODE_REQUIRED", ErrorMessageResourceType = typeof(ErrorMessages))]
        [StringLength(45, ErrorMessageResourceName = "ITEM_CODE_LENGTH", ErrorMessageResourceType = typeof(ErrorMessages))]
        [Display(ResourceType = typeof(AppMessages), Name = "ITEM_CODE_DISPLAY")]
        [DataType(DataType.Text)]
        public string ItemCode { get; set; }

        /// <summary>
        /// Range is inclusive, so quantities 1 through 1000 pass while 0 or 1001 fails; an unset
        /// int is 0, which Range rejects.
        /// </summary>
        [Required(ErrorMessageResourceName = "ITEM_QUANTITY_REQUIRED", ErrorMessageResourceType = typeof(ErrorMessages))]
        [Range(1, 1000, ErrorMessageResourceName = "ITEM_QUANTITY_MINLENGTH", ErrorMessageResourceType = typeof(ErrorMessages))]
        [Display(ResourceType = typeof(AppMessages), Name = "ITEM_QUANTITY_DISPLAY")]
        public int Quantity { get; set; }

        /// <summary>
        /// Price carries no Range, so zero or negative values pass validation.
        /// </summary>
        [Required(ErrorMessageResourceName = "ITEM_PRICE_REQUIRED", ErrorMessageResourceType = typeof(ErrorMessages))]
        [Display(ResourceType = typeof(AppMessages), Name = "ITEM_PRICE_DISPLAY")]
        public double Price { get; set; }

        /// <summary>
        /// Vendor and Manufacturer carry no annotations, so an Item validates with either left
        /// null.
        /// </summary>
        public Vendor Vendor { get; set; }
        public Manufacturer Manufacturer { get; set; }
    }
}
