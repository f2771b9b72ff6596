/*
 * Returns the states of a country as JSON for client-side use, reading them through StateBusiness.
 */
using System.Web.Mvc;
using Selsaza.CollegeManagement.BusinessAccessLayers;

namespace Selsaza.CollegeManagement.Web.Controllers
{
    public class LocationController : Controller
    {
        #region  Private Members
        private readonly StateBusiness _stateBusiness;
        #endregion

        #region Initialization
        public LocationController() : this(new StateBusiness())
        {

        }

        public LocationController(StateBusiness stateBusiness)
        {
            _stateBusiness = stateBusiness;
        }
        #endregion

        [HttpPost]
        public JsonResult GetStatesByCountryId(int id)
        {
            var result = _stateBusiness.SelectByCountryId(id);
            // Only result.Data is serialized; the success flag is dropped, so the caller cannot
            // tell a failed lookup from its data.
            return Json(result.Data, JsonRequestBehavior.AllowGet);
        }
    }
}
