/*
 * Keeps one pending flash message in TempData, which persists to the next request, under the keys
 * defined in CommonHelper. Setting either message removes the other, so at most one of success or
 * error is stored.
 */
using System.Collections.Generic;
using System.Web.Mvc;

namespace Selsaza.CollegeManagement.Common.Web.Controllers
{
    public class BaseController : Controller
    {
        public string SuccessMessage
        {
            get
            {
                // Reads null when no message has been set, because the TempData indexer returns
                // null for a missing key.
                return (string)this.TempData[Helpers.CommonHelper.SuccessMessageKey];
            }
            set
            {
                if (this.TempData.ContainsKey(Helpers.CommonHelper.SuccessMessageKey)) this.TempData[Helpers.CommonHelper.SuccessMessageKey] = value;
                else this.TempData.Add(Helpers.CommonHelper.SuccessMessageKey, value);
                // Removing the error means that setting success after an error replaces it instead
                // of showing both.
                this.TempData.Remove(Helpers.CommonHelper.ErrorMessageKey);
            }
        }

        public string ErrorMessage
        {
            get
            {
                return (string)this.TempData[Helpers.CommonHelper.ErrorMessageKey];
            }
            set
            {
                if (this.TempData.ContainsKey(Helpers.CommonHelper.ErrorMessageKey)) this.TempData[Helpers.CommonHelper.ErrorMessageKey] = value;
                else this.TempData.Add(Helpers.CommonHelper.ErrorMessageKey, value);
                // The reverse of the success setter: an error set last clears any stored success
                // message.
                this.TempData.Remove(Helpers.CommonHelper.SuccessMessageKey);
            }
        }
    }
}
