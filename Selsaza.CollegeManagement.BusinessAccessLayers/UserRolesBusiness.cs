/*
 * Turns the role rows from UserRolesDataAccess into an MVC SelectList, with the role name as the
 * shown text and the role id as the value; unlike the other classes here, it does not derive from
 * Business.
 */
using System.Linq;
using System.Web;
using Selsaza.CollegeManagement.BusinessObjects;
using System.Web.Mvc;
using Selsaza.CollegeManagement.DataAccessLayers;
using System.Globalization;

namespace Selsaza.CollegeManagement.BusinessAccessLayers
{
    public class UserRolesBusiness
    {
        public UserRolesBusiness()
            : this(new UserRolesDataAccess())
        { }
        private readonly UserRolesDataAccess _userRolesDataAccess;

        public UserRolesBusiness(UserRolesDataAccess userRolesDataAccess)
        {
            _userRolesDataAccess = userRolesDataAccess;
        }

        public virtual SelectList SelectList()
        {
            var selectedData = _userRolesDataAccess.SelectList();
            // RoleId is formatted with the invariant culture, so the value text does not change
            // with the server's culture settings.
            var selectListItems = selectedData.Data.Select(e => new SelectListItem
            {
                Text = e.RoleName,
                Value = e.RoleId.ToString(CultureInfo.InvariantCulture)
            });

            return new SelectList(selectListItems, "Value", "Text", selectedData.Data);
        }
    }
}
