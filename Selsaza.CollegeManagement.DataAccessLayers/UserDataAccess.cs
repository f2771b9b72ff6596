/*
 * Reads and updates user records through stored procedures run by Helper, and wraps each outcome
 * in a Result or PagedCollectionResult that carries Success, Data and a message. SelectAll and
 * SelectBy read rows through ReadDataReader, which also attaches an encrypted form of each user
 * id. UpdateUserStatus and Update run scalar procedures and decide success from the single value
 * returned. Every public method catches only SqlException: error numbers above the parsed
 * SQLSERVER_SYSTEM_ERROR_RANGE value pass the server message through, while lower numbers get the
 * generic COMMON_ERROR_MESSAGE and are logged. Any other exception reaches the caller.
 */
using System;
using System.Data.SqlClient;
using System.Collections.ObjectModel;
using System.Globalization;
using System.Linq;
using System.Reflection;
using Selsaza.CollegeManagement.BusinessObjects;
using Selsaza.CollegeManagement.Common;
using Selsaza.CollegeManagement.DataAccessLayers.ADO;

namespace Selsaza.CollegeManagement.DataAccessLayers
{
    public class UserDataAccess : DataAccess<Users, int>
    {

        #region Constructor
        #endregion Constructor
        #region Get-Methods
        #region SelectAll
        /// <summary>
        /// Get all Users
        /// </summary>
        /// <param name="searchCriteria">Paging and active-status filter.</param>
        /// <returns>
        /// List of Users with pagination information
        /// </returns>
        /// <remarks>26-02-2015</remarks>
        public PagedCollectionResult<Users> SelectAll(SearchCriteria searchCriteria)
        {
            // Starts as failed, so every early return or caught error leaves Success false unless
            // the full read path completes.
            var result = new PagedCollectionResult<Users>() { Success = false };
            try
            {
                // @TotalRowCount is declared as Output so the procedure can write into this same
                // array, which is searched again after the reader closes.
                SqlParameter[] parameters =
                    {
                    Helper.CreateParameter("@PageNumber", System.Data.ParameterDirection.Input, System.Data.SqlDbType.Int,4, searchCriteria.PageNumber),
                    Helper.CreateParameter("@PageSize", System.Data.ParameterDirection.Input, System.Data.SqlDbType.Int,4, searchCriteria.PageSize),
                    Helper.CreateParameter("@TotalRowCount", System.Data.ParameterDirection.Output, System.Data.SqlDbType.Int),
                    Helper.CreateParameter("@IsActive", System.Data.ParameterDirection.Input, System.Data.SqlDbType.Bit, searchCriteria.IsActive.HasValue == false ? (object)DBNull.Value : (object)searchCriteria.IsActive)
                    };

                using (var helper = new Helper())
                {
                    using (var reader = helper.ExecuteSpReturnDr("Users_SelectAll", parameters))
                    {
                        // An empty result set is reported as failure with a "not found" message,
                        // and TotalRows and paging fields are left unset on that path.
                        if (!reader.HasRows)
                        {
                            result.Success = false;
                            result.Data.Clear();
                            result.FailureMessage = string.Format(CultureInfo.CurrentCulture, UserMessages.RECORD_NOT_FOUND, "User(s)");
                            return result;
                        }
                        else
                            result.Data = ReadDataReader(reader);
                    }
                    // SqlClient fills output parameters only after the data reader is closed, so
                    // this lookup must stay after the reader's using block; moving it inside would
                    // read an unset value.
                    var p = parameters.FirstOrDefault(pp => pp.ParameterName == "@TotalRowCount");
                    // A missing parameter or NULL output becomes 0; for example, PageNumber 2,
                    // PageSize 10 and an output of 35 give TotalRows 35 with the page echoed back.
                    result.TotalRows = p == null || Convert.IsDBNull(p.Value) == true ? 0 : Convert.ToInt32(p.Value);
                    result.PageNumber = searchCriteria.PageNumber;
                    result.PageSize = searchCriteria.PageSize;
                }
                result.Success = true;
                result.FailureMessage = string.Empty;
            }
            catch (SqlException ex)
            {
                result.Success = false;
                result.Data.Clear();
                // The threshold constant is parsed with the invariant culture on each error;
                // numbers above it keep ex.Message, and numbers at or below it are hidden and
                // logged.
                if (ex.Number > Int32.Parse(Common.ErrorMessages.SQLSERVER_SYSTEM_ERROR_RANGE, NumberStyles.Number, System.Globalization.CultureInfo.InvariantCulture))
                {
                    result.FailureMessage = ex.Message;
                }
                else
                {
                    result.FailureMessage = string.Format(CultureInfo.CurrentCulture, UserMessages.COMMON_ERROR_MESSAGE);
                    LoggerDataAccess.Log(this.GetType().Name, MethodBase.GetCurrentMethod().Name, ex);
                }
            }
            return result;
        }
        #endregion


        #region ReadDataReader
        /// <summary>
        /// Reads the SqlDataReader.
        /// </summary>
        /// <param name="reader">The reader.</param>
        /// <returns>Collection of Users.</returns>
        /// <remarks>26-02-2015</remarks>
        private static Collection<Users> ReadDataReader(SqlDataReader reader)
        {
            if (reader == null)
            {
                throw new ArgumentNullException("reader");
            }

            var users = new Collection<Users>();
            // Ordinals are resolved once before the loop rather than per row, and GetOrdinal
            // throws if the result set lacks any of these eight columns.
            int userIdOrdinal = reader.GetOrdinal("UserId");
            int userNameOrdinal = reader.GetOrdinal("UserName");
            int emailOrdinal = reader.GetOrdinal("Email");
            int userTypeOrdinal = reader.GetOrdinal("UserType");
            int registrationDateOrdinal = reader.GetOrdinal("RegistrationDate");
            int registrationIpOrdinal = reader.GetOrdinal("RegistrationIp");
            int isActiveOrdinal = reader.GetOrdinal("IsActive");
            int schoolIdOrdinal = reader.GetOrdinal("SchoolId");
            while (reader.Read())
            {

                // NULL columns map to type defaults: 0 for ids and UserType, null for strings,
                // DateTime.MinValue for RegistrationDate and false for IsActive.
                var userModel = new Users
                {
                    UserId = reader.IsDBNull(userIdOrdinal) ? 0 : reader.GetInt32(userIdOrdinal),
                    UserName = reader.IsDBNull(userNameOrdinal) ? null : reader.GetString(userNameOrdinal),
                    Email = reader.IsDBNull(emailOrdinal) ? null : reader.GetString(emailOrdinal),
                    UserType = reader.IsDBNull(userTypeOrdinal) ? 0 : reader.GetInt32(userTypeOrdinal),
                    RegistrationDate = reader.IsDBNull(registrationDateOrdinal) ? default(DateTime) : reader.GetDateTime(registrationDateOrdinal),
                    RegistrationIp = reader.IsDBNull(registrationIpOrdinal) ? null : reader.GetString(registrationIpOrdinal),
                    IsActive = reader.IsDBNull(isActiveOrdinal) ? false : reader.GetBoolean(isActiveOrdinal),
                    SchoolId = reader.IsDBNull(schoolIdOrdinal) ? 0 : reader.GetInt32(schoolIdOrdinal)
                };

                // The id is formatted with the invariant culture so the encrypted input is the
                // same under any culture.
                string strEncryptUID = CommonLogic.Encrypt(userModel.UserId.ToString(CultureInfo.InvariantCulture));
                // Every "/" in the encrypted text is replaced by "||", so the stored value carries
                // no slash; for example "ab/cd" becomes "ab||cd".
                strEncryptUID = strEncryptUID.Replace("/", "||");
                userModel.EncryptedUserId = strEncryptUID;

                users.Add(userModel);
            }
            return users;
        }
        #endregion

        #endregion

        #region Database Changes

        /// <summary>
        /// Update User Status through - Either Active or In-Active User.
        /// </summary>
        /// <param name="model">User Model Object</param>
        /// <returns>
        /// Success- Where User Model IsActive Property is either true or false
        /// Failure- A message of failure can be found in object: FailureMessage
        /// </returns>
        /// <remarks>23-07-2015</remarks>
        public Result<int> UpdateUserStatus(Users model)
        {
            var result = new Result<int>() { Success = false };
            try
            {
                // This check sits inside the try, but the thrown ArgumentNullException is not a
                // SqlException, so it reaches the caller instead of becoming a failure result.
                if (model == null)
                {
                    throw new ArgumentNullException("model");
                }
                var parameters =
                       new[]{
                            Helper.CreateParameter("@UserId", System.Data.ParameterDirection.Input, System.Data.SqlDbType.Int,4,model.UserId),
                            Helper.CreateParameter("@IsActive", System.Data.ParameterDirection.Input, System.Data.SqlDbType.Bit,model.IsActive),
                             };
                using (var helper = new Helper())
                {
                    // A missing row yields null from ExecuteScalar, not DBNull; both are failure.
                    var objResult = helper.ExecuteSpReturnScalar("User_Status_Update", parameters);
                    // Success needs a value that is neither null nor DBNull; the value itself is
                    // not checked, so a returned 0 still counts as success.
                    result.Success = objResult != null && !Convert.IsDBNull(objResult);
                    // Convert.ToInt32 of null gives 0, so both a missing row and DBNull leave Data
                    // at 0.
                    result.Data = Convert.IsDBNull(objResult) ? 0 : Convert.ToInt32(objResult);

                    if (result.Success)
                    {
                        result.SuccessMessage = UserMessages.USER_STATUS_UPDATE_SUCCESS;
                    }
                    else
                    {
                        result.FailureMessage = string.Format(CultureInfo.CurrentCulture, UserMessages.COMMON_ERROR_MESSAGE);
                    }
                }

            }
            catch (SqlException ex)
            {
                result.Success = false;
                // The success message is cleared so a caller never sees both messages set after an
                // error.
                result.SuccessMessage = string.Empty;
                result.Data = 0;
                if (ex.Number > Int32.Parse(Common.ErrorMessages.SQLSERVER_SYSTEM_ERROR_RANGE, NumberStyles.Number, System.Globalization.CultureInfo.InvariantCulture))
                {
                    result.FailureMessage = ex.Message;
                }
                else
                {
                    result.FailureMessage = string.Format(CultureInfo.CurrentCulture, UserMessages.COMMON_ERROR_MESSAGE);
                    LoggerDataAccess.Log(this.GetType().Name, MethodBase.GetCurrentMethod().Name, ex);
                }
            }
            return result;
        }
        
        /// <summary>
        /// Update User Record
        /// </summary>
        /// <param name="data">User Model Object</param>
        /// <returns>
        /// Success- True
        /// Failure- A message of failure can be found in object: FailureMessage
        /// </returns>
        /// <remarks>10-07-2015</remarks>
        public override Result<int> Update(Users data)
        {
            var result = new Result<int>() { Success = false };
            try
            {
                // Unlike UpdateUserStatus, a null argument returns a failure result with
                // USER_UPDATE_FAIL instead of throwing.
                if (data == null)
                {
                    result.Success = false;
                    result.FailureMessage = string.Format(CultureInfo.CurrentCulture, UserMessages.USER_UPDATE_FAIL);
                    return result;
                }

                // UserName and Email are sent without a size argument, unlike the Int parameters,
                // which pass 4.
                var parameters =
                       new[]{
                           Helper.CreateParameter("@UserId", System.Data.ParameterDirection.Input, System.Data.SqlDbType.Int,4,data.UserId),
                           Helper.CreateParameter("@UserName", System.Data.ParameterDirection.Input, System.Data.SqlDbType.NVarChar,data.UserName),
                           Helper.CreateParameter("@Email", System.Data.ParameterDirection.Input, System.Data.SqlDbType.NVarChar,data.Email),   
                           Helper.CreateParameter("@UserType", System.Data.ParameterDirection.Input, System.Data.SqlDbType.Int, 4, data.UserType),
                           Helper.CreateParameter("@IsActive", System.Data.ParameterDirection.Input, System.Data.SqlDbType.Bit, data.IsActive),
                             };
                using (var helper = new Helper())
                {
                    var objResult = helper.ExecuteSpReturnScalar("User_Edit", parameters);
                    // A null or DBNull scalar becomes 0, which the check below treats as failure.
                    result.Data = Convert.IsDBNull(objResult) ? 0 : Convert.ToInt32(objResult);

                    // Only a positive value counts as success; 0 or a negative number gives
                    // USER_UPDATE_FAIL.
                    if (result.Data > 0)
                    {
                        result.Success = true;
                        result.FailureMessage = string.Empty;
                        result.SuccessMessage = string.Format(CultureInfo.CurrentCulture, UserMessages.USER_UPDATE_SUCCESS);
                    }
                    else
                    {
                        result.Success = false;
                        result.SuccessMessage = string.Empty;
                        result.FailureMessage = string.Format(CultureInfo.CurrentCulture, UserMessages.USER_UPDATE_FAIL);
                    }
                }
            }
            catch (SqlException ex)
            {
                result.Success = false;
                result.Data = 0;
                if (ex.Number > Int32.Parse(Common.ErrorMessages.SQLSERVER_SYSTEM_ERROR_RANGE, NumberStyles.Number, System.Globalization.CultureInfo.InvariantCulture))
                {
                    result.FailureMessage = ex.Message;
                }
                else
                {
                    result.FailureMessage = string.Format(CultureInfo.CurrentCulture, UserMessages.COMMON_ERROR_MESSAGE);
                    LoggerDataAccess.Log(this.GetType().Name, MethodBase.GetCurrentMethod().Name, ex);
                }
            }
            return result;
        }
        #endregion

        #region Get-Methods
        /// <summary>
        /// Get an User by Id
        /// </summary>
        /// <param name="key">User Id.</param>
        /// <returns>
        /// Success- Users
        /// Collection Result: Success=false in case of: 1- No Record Found 2- Some Error happend
        /// In case of 1 redirect to invalid access page
        /// Data: Data will be null and appropriate error message will be in user object: FailureMessage 
        /// </returns>
        /// <remarks>10-07-2015</remarks>
        public override Result<Users> SelectBy(int key)
        {
            var result = new Result<Users>() { Success = false };
            try
            {
                // Ids below 1 are rejected without a database call, and that path reports the
                // USER_UPDATE_FAIL message, not a "not found" one.
                if (key < 1)
                {
                    result.Success = false;
                    result.FailureMessage = string.Format(CultureInfo.CurrentCulture, UserMessages.USER_UPDATE_FAIL);
                    return result;
                }
                var parameters =
                       new[]{
                            Helper.CreateParameter(
                            "@UserId", System.Data.ParameterDirection.Input, System.Data.SqlDbType.Int,4, key),
                           };
                using (var helper = new Helper())
                {
                    using (var reader = helper.ExecuteSpReturnDr("User_Select_By_Id", parameters))
                    {
                        // HasRows is checked first so an empty result returns "not found" before
                        // any mapping runs.
                        if (!reader.HasRows)
                        {
                            result.Success = false;
                            result.Data = null;
                            result.FailureMessage = string.Format(CultureInfo.CurrentCulture, UserMessages.RECORD_NOT_FOUND, "User");
                            result.SuccessMessage = string.Empty;
                            return result;
                        }
                        // ReadDataReader reads every row, but only users[0] is returned; any
                        // further rows are read and then dropped.
                        var users = ReadDataReader(reader);
                        // This branch is reached only if rows were reported but none could be
                        // read, and it returns the same "not found" result as the HasRows check.
                        if (users.Count > 0)
                        {
                            result.Success = true;
                            result.Data = users[0];
                            result.FailureMessage = string.Empty;
                            result.SuccessMessage = string.Empty;
                        }
                        else
                        {
                            result.Success = false;
                            result.Data = null;
                            result.FailureMessage = string.Format(CultureInfo.CurrentCulture, UserMessages.RECORD_NOT_FOUND, "User");
                            result.SuccessMessage = string.Empty;
                            return result;
                        }
                    }
                }
            }
            catch (SqlException ex)
            {
                result.Success = false;
                // Data is reset to null so a partly filled result is never returned alongside an
                // error.
                result.Data = null;
                if (ex.Number > Int32.Parse(Common.ErrorMessages.SQLSERVER_SYSTEM_ERROR_RANGE, NumberStyles.Number, System.Globalization.CultureInfo.InvariantCulture))
                {
                    result.FailureMessage = ex.Message;
                }
                else
                {
                    result.FailureMessage = string.Format(CultureInfo.CurrentCulture, UserMessages.COMMON_ERROR_MESSAGE);
                    LoggerDataAccess.Log(this.GetType().Name, MethodBase.GetCurrentMethod().Name, ex);
                }
            }
            return result;
        }
        #endregion
    }
}
