/*
 * Serves the admin organization page to users in the SuperAdmin or Admin role. Index reads the
 * organization with key 1 and the full country list through the business classes. It turns the
 * countries into dropdown items and hands the model to the organization view, with the state and
 * city dropdowns starting as placeholder lists.
 */
using System;
using System.Globalization;
using System.Linq;
using System.Web.Mvc;
using Selsaza.CollegeManagement.BusinessAccessLayers;
using Selsaza.CollegeManagement.Common;
using Selsaza.CollegeManagement.Common.Web.Helpers;
using Selsaza.CollegeManagement.Web.Resources;

namespace Selsaza.CollegeManagement.Web.Areas.Admin.Controllers
{
    [Authorize(Roles = "SuperAdmin, Admin")]
    public class OrganizationController : Controller
    {
        #region Private fields

        private readonly OrganizationBusiness _organizationBusiness;
        private readonly CountryBusiness _countryBusiness;
        private readonly StateBusiness _stateBusiness;
        private readonly CityBusiness _cityBusiness;

        #endregion

        #region Initialization

        /// <summary>
        /// MVC's default controller factory needs this parameterless constructor; it chains to the
        /// other constructor with new business instances, so tests can pass their own.
        /// </summary>
        public OrganizationController()
            : this(new OrganizationBusiness(), new CountryBusiness(), new StateBusiness(), new CityBusiness())
        {

        }

        public OrganizationController(OrganizationBusiness organizationBusiness,
                                      CountryBusiness countryBusiness,
                                      StateBusiness stateBusiness,
                                      CityBusiness cityBusiness)
        {
            _organizationBusiness = organizationBusiness;
            _countryBusiness = countryBusiness;
            _stateBusiness = stateBusiness;
            _cityBusiness = cityBusiness;
        }
        #endregion
        
        public ActionResult Index()
        {
            var selectByResult = _organizationBusiness.SelectBy(1);
            var countries = _countryBusiness.SelectAll();

            // A failed lookup falls back to a new, empty Organization so the view still gets a
            // model.
            var model = selectByResult.Success ? selectByResult.Data : new BusinessObjects.Organization();

            if (countries.Success)
            {
                // Ids are formatted with the invariant culture so option values look the same
                // whatever the server's culture.
                var countriesList = countries.Data.Select(m => new SelectListItem
                {
                    Text = m.Name,
                    Value = m.Id.ToString(CultureInfo.InvariantCulture)
                }).ToList();

                model.Location.Countries = countriesList.ToSelectList();
            }
            else
            {
                // If the countries cannot be read, the view still gets a list rather than null.
                model.Location.Countries = CommonHelper.DummyNewSelectList();
            }

            // States and cities are placeholders on every load of Index, whether or not the
            // countries loaded.
            model.Location.States = CommonHelper.DummyNewSelectList();
            model.Location.Cities = CommonHelper.DummyNewSelectList();

            return View(Views.ORGANIZATION_INDEX, model);
        }

        [HttpPost]
        public ActionResult Update(BusinessObjects.Organization model)
        {
            return View(Views.ORGANIZATION_INDEX, model);
        }
    }
}
