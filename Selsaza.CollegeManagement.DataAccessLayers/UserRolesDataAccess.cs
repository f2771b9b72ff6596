/*
 * Reads the role list, each role's id and name, through the Roles_SelectList procedure and reports
 * the outcome in a CollectionResult with the same SqlException handling as the other data access
 * classes. The SelectAll override makes no database call and returns a result holding only its
 * defaults.
 */
using System;
using System.Data.SqlClient;
using System.Collections.ObjectModel;
using System.Globalization;
using System.Reflection;
using Selsaza.CollegeManagement.Common;
using Selsaza.CollegeManagement.BusinessObjects;

namespace Selsaza.CollegeManagement.DataAccessLayers
{
    public class UserRolesDataAccess : DataAccess<UserRoles, int>
    {
        #region Constructor

        #endregion

        #region Get-Methods
        /// <summary>
        /// Get all UserRoles
        /// </summary>
        /// <returns>
        /// Empty paged result
        /// </returns>
        /// <remarks>21-09-2015</remarks>
        public override PagedCollectionResult<UserRoles> SelectAll()
        {
            // The result is returned with whatever its constructor sets; Success and Data are not
            // assigned here.
            var result = new PagedCollectionResult<UserRoles>();
            //Not implementing this method
            return result;
        }
        
        /// <summary>
        /// Returns all roles in one unpaged collection; Success is true only when the procedure
        /// returns at least one row.
        /// </summary>
        public virtual CollectionResult<UserRoles> SelectList()
        {
            var result = new CollectionResult<UserRoles>() { Success = false };
            try
            {        
                using (var helper = new ADO.Helper())
                {
                    // An empty parameter array is passed because Roles_SelectList takes no inputs.
                    using (var reader = helper.ExecuteSpReturnDr("Roles_SelectList", new SqlParameter[0]))
                    {
                        // No rows leaves Success false from its initial value and sets a "User
                        // Role(s)" not-found message.
                        if (!reader.HasRows)
                        {
                            result.Data.Clear();
                            result.FailureMessage = string.Format(CultureInfo.CurrentCulture, UserMessages.RECORD_NOT_FOUND, "User Role(s)");
                            return result;
                        }
                        result.Data = ReadDataReader(reader);
                        result.Success = true;
                        result.FailureMessage = string.Empty;
                    }
                }
            }
            catch (SqlException ex)
            {
                result.Success = false;
                result.Data.Clear();
                if (ex.Number > Int32.Parse(Common.ErrorMessages.SQLSERVER_SYSTEM_ERROR_RANGE, NumberStyles.Number, System.Globalization.CultureInfo.InvariantCulture))
                {
                    result.FailureMessage = ex.Message;
                }
                else
                {
                    // The generic message is assigned directly, without the string.Format call
                    // UserDataAccess wraps around it.
                    result.FailureMessage = UserMessages.COMMON_ERROR_MESSAGE;
                    LoggerDataAccess.Log(this.GetType().Name, MethodBase.GetCurrentMethod().Name, ex);
                }
            }
            return result;
        }
                
        #region ReadDataReader
        /// <summary>
        /// Read UserRolesModel fields.
        /// </summary>
        /// <param name="reader">The reader.</param>
        /// <returns>Collection - UserRolesModel</returns>
        /// <remarks>21-09-2015</remarks>
        private Collection<UserRoles> ReadDataReader(SqlDataReader reader)
        {
            if (reader == null)
            {
                throw new ArgumentNullException("reader");
            }
            
            var userRolesList = new Collection<UserRoles>();
            // Both ordinals are looked up once before the loop; a missing RoleId or RoleName
            // column makes GetOrdinal throw.
            var roleIdOrdinal = reader.GetOrdinal("RoleId");
            var roleNameOrdinal = reader.GetOrdinal("RoleName");
            
            while (reader.Read())
            {
                // A NULL RoleId maps to 0 and a NULL RoleName maps to null.
                var userRoleModel = new UserRoles
                {
                    RoleId = reader.IsDBNull(roleIdOrdinal) ? 0 : reader.GetInt32(roleIdOrdinal),
                    RoleName = reader.IsDBNull(roleNameOrdinal) ? null : reader.GetString(roleNameOrdinal),
                                };
                userRolesList.Add(userRoleModel);
            }
            return userRolesList;
        }
        #endregion

        #endregion
    }
}
