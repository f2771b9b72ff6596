/*
 * Handles admin management of users for the SuperAdmin and Admin roles. Index only renders the
 * page, and Search returns one page of users as JSON. UpdateUserStatus and the posted Update send
 * changes through UserBusiness. Both Update actions refill the role dropdown in ViewBag and wrap
 * the user in a ViewModel for the same update view. The posted Update also sets the success or
 * error message properties inherited from BaseController.
 */
using System;
using System.Web.Mvc;
using Selsaza.CollegeManagement.BusinessAccessLayers;
using Selsaza.CollegeManagement.BusinessObjects;
using Selsaza.CollegeManagement.Common;
using Selsaza.CollegeManagement.Common.Web.Controllers;
using Selsaza.CollegeManagement.Common.Web.Models;
using Selsaza.CollegeManagement.Web.Resources;

namespace Selsaza.CollegeManagement.Web.Areas.Admin.Controllers
{
    [Authorize(Roles = "SuperAdmin, Admin")]
    public class UserController : BaseController
    {
        private readonly UserBusiness _userBusiness;
        private readonly UserRolesBusiness _userRolesBusiness;

        public UserController()
            : this(new UserBusiness(), new UserRolesBusiness())
        {
        }

        public UserController(UserBusiness userBusiness, UserRolesBusiness userRolesBusiness)
        {
            _userBusiness = userBusiness;
            _userRolesBusiness = userRolesBusiness;
        }

        /// <summary>
        /// This action shows organization's users
        /// </summary>
        /// <returns></returns>
        public ActionResult Index()
        {
            return View();
        }

        /// <summary>
        /// This action search organization's users
        /// </summary>
        /// <returns></returns>
        public ActionResult Search(SearchCriteria searchCriteria)
        {
            // The page size always comes from AppVariables, overwriting any value the client sent.
            searchCriteria.PageSize = AppVariables.PageSize();
            var users = _userBusiness.SelectAll(searchCriteria);

            // AllowGet is required because Search accepts GET requests; without it MVC refuses to
            // return JSON to a GET and throws.
            return Json(users, JsonRequestBehavior.AllowGet);
        }

        /// <summary>
        /// This action used to update user's status
        /// </summary>
        /// <returns></returns>
        [HttpPost]
        public ActionResult UpdateUserStatus(Users model)
        {
            var result = _userBusiness.UpdateUserStatus(model);
            return Json(result, JsonRequestBehavior.AllowGet);
        }

        /// <summary>
        /// This action shows user update page
        /// </summary>
        /// <returns></returns>
        public ActionResult Update(String id)
        {
            var result = _userBusiness.SelectBy(id);

            //fill dropdown list
            ViewBag.UserTypeList = _userRolesBusiness.SelectList();

            // When the lookup fails, for example for an unknown id, the view receives a null
            // model.
            var model = result.Success ? (new ViewModel<Users>(result.Data)) : null;

            return View(Views.ADMIN_USER_UPDATE, model);
        }

        /// <summary>
        /// This method updates the information of the user
        /// </summary>
        /// <param name="model"></param>
        /// <returns></returns>
        [HttpPost]
        public ActionResult Update(Users model)
        {
            var result = _userBusiness.Update(model);

            if (result.Success)
            {
                SuccessMessage = UserMessages.USER_UPDATE_SUCCESS;
            }
            else
            {
                ErrorMessage = UserMessages.USER_UPDATE_FAIL;
            }

            //fill dropdown list
            ViewBag.UserTypeList = _userRolesBusiness.SelectList();

            // The posted model is wrapped, not a fresh read, so the form shows what was submitted
            // even when saving failed.
            var viewModel = new ViewModel<Users>(model);
            return View(Views.ADMIN_USER_UPDATE, viewModel);
        }
    }
}
