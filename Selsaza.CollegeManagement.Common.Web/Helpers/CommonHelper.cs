/*
 * Holds the TempData key names shared with BaseController, null-tolerant conversion of stored
 * message objects to text, and a fixed two-item select list.
 */
using System.Collections.Generic;
using System.Web.Mvc;

namespace Selsaza.CollegeManagement.Common.Web.Helpers
{
    public class CommonHelper
    {
        public const string SuccessMessageKey = "successMessage";
        public const string ErrorMessageKey = "_errorMessage";

        /// <summary>
        /// Returns message with a success or empty string otherwise.
        /// </summary>
        public static string GetSuccessMessage(object data)
        {
            // A missing TempData entry arrives as null, so views get "" and need no null check.
            if (data != null) return data.ToString();
            return string.Empty;
        }

        /// <summary>
        /// Returns message with a error or empty string otherwise.
        /// </summary>
        public static string GetErrorMessage(object data)
        {
            if (data != null) return data.ToString();
            return string.Empty;
        }

        public static SelectList DummyNewSelectList()
        {
            // The "Select" item carries an empty value and the " NEW" item carries "new", so a
            // posted value of "new" identifies that choice.
            List<SelectListItem> list = new List<SelectListItem>()
            {
                new SelectListItem(){
                    Text="Select",
                    Value=""
                },
                 new SelectListItem(){
                    Text=" NEW",
                    Value="new"
                 }
            };

            return new SelectList(list, "Value", "Text", "Value");
        }
    }
}
