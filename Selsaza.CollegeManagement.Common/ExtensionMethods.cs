/*
 * Builds MVC SelectLists for dropdowns, from every member of an enum type or from an existing item
 * list, passing the chosen entry's value along as the selected value.
 */
namespace Selsaza.CollegeManagement.Common
{
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using System.Web.Mvc;

    public static class ExtensionMethods
    {
        public static SelectList ToSelectList<TEnum>(this TEnum enumObj)
        {          
            var values = from TEnum e in Enum.GetValues(typeof(TEnum))
                         select new SelectListItem
                         {
                             // The item's Value is the member's numeric value as text, so a member
                             // equal to 2 gives "2".
                             Value = (Convert.ChangeType(e, typeof(int))).ToString(),
                             Text = e.ToString(),
                             Selected = e.Equals(enumObj)
                         };

            return new SelectList(values, "Value", "Text", Convert.ChangeType(enumObj, typeof(int)));
        }

        public static SelectList ToSelectList(this List<SelectListItem> listItems)
        {
            // Only the first item flagged Selected counts; with none flagged, or an empty list,
            // the selected value is null.
            return new SelectList(listItems, "Value", "Text", listItems.Where(i => i.Selected).Select(i => i.Value).FirstOrDefault());
        }
    }
}
