/*
 * Reads and writes Country rows through the stored procedures Country_Select, Country_SelectAll,
 * Country_Insert, Country_Update and Country_Delete. Each public method opens a Helper, runs one
 * procedure and wraps the outcome in a Result or PagedCollectionResult, so callers check Success
 * rather than catching exceptions. Read paths pass the open SqlDataReader to ReadDataReader, which
 * turns rows into Country objects. Write paths turn the procedure's key (an output parameter for
 * Insert, the scalar result for Update and Delete) into Data, and a value above zero means
 * success. Every method handles SqlException with the same threshold rule, logging only the
 * lower-numbered errors.
 */
using System;
using Selsaza.CollegeManagement.BusinessObjects;
using System.Data.SqlClient;
using System.Data;
using Selsaza.CollegeManagement.DataAccessLayers.ADO;
using Selsaza.CollegeManagement.Common;
using System.Globalization;
using System.Reflection;
using System.Collections.ObjectModel;
using System.Linq;

namespace Selsaza.CollegeManagement.DataAccessLayers
{
    /// <summary>
    /// Fixes the entity type to Country and the key type to int for the overrides below.
    /// </summary>
    public class CountryDataAccess : DataAccess<Country, int>
    {
        /// <summary>
        /// This method is used to get value from Country based on Id.
        /// </summary>
        /// <param name="key">ID</param>
        /// <returns>TResult instance with Values</returns>
        public override Result<Country> SelectBy(int key)
        {
            // Success starts as false, so any path that returns before setting it reports failure.
            Result<Country> result = new Result<Country> { Success = false };

            try
            {
                // The key goes to Country_Select as a 4-byte Int input parameter named @Id.
                SqlParameter[] parameter = {
                                               Helper.CreateParameter("@Id",ParameterDirection.Input,SqlDbType.Int,4,key)
                                           };

                // The early return inside these using blocks still disposes the reader and then
                // the helper before the result leaves the method.
                using (Helper helper = new Helper())
                {
                    using (SqlDataReader reader = helper.ExecuteSpReturnDr("Country_Select", parameter))
                    {
                        // An empty result set ends here with the not-found message formatted with
                        // the word "Country", and Data stays at its default.
                        if (!reader.HasRows)
                        {
                            result.Success = false;
                            result.FailureMessage = string.Format(CultureInfo.CurrentCulture, UserMessages.RECORD_NOT_FOUND,"Country");
                            return result;
                        }

                        Collection<Country> collection = ReadDataReader(reader);
                        // Only the first row is kept; any further rows the procedure returns are
                        // read into the collection but then discarded.
                        result.Data = (collection != null && collection.Count > 0) ? collection[0] : null;
                    }
                }

                // Success follows Data: a null Data, here only possible from an empty collection,
                // becomes a failure with the generic message.
                result.Success = result.Data == null ? false : true;
                result.FailureMessage = result.Success ? string.Empty : string.Format(CultureInfo.CurrentCulture, UserMessages.COMMON_ERROR_MESSAGE);
            }
            catch (SqlException sqlException)
            {
                result.Success = false;
                // Exceptions whose Number is above the threshold parsed from
                // ErrorMessages.SQLSERVER_SYSTEM_ERROR_RANGE pass their own message to the caller
                // unchanged; lower numbers get the generic message and are logged.
                if (sqlException.Number > int.Parse(ErrorMessages.SQLSERVER_SYSTEM_ERROR_RANGE, NumberStyles.Number, CultureInfo.InvariantCulture))
                {
                    result.FailureMessage = sqlException.Message;
                }
                else
                {
                    result.FailureMessage = string.Format(UserMessages.COMMON_ERROR_MESSAGE, CultureInfo.CurrentCulture);
                    // With a string as its second argument this resolves to the (logger, message,
                    // exception) overload, so the entry is written at Error level under the class
                    // name, with the method name as its message.
                    LoggerDataAccess.Log(this.GetType().Name, MethodBase.GetCurrentMethod().Name, sqlException);
                }
            }

            return result;
        }

        /// <summary>
        /// This method is used to get all values from Country.
        /// </summary>
        /// <returns>TPagedCollectionResult instance with Values</returns>
        public override PagedCollectionResult<Country> SelectAll()
        {
            PagedCollectionResult<Country> collectionResult = new PagedCollectionResult<Country> { Success = false };

            try
            {
                using (Helper helper = new Helper())
                {
                    // No parameters are sent; the procedure decides which rows and in what order.
                    using (SqlDataReader reader = helper.ExecuteSpReturnDr("Country_SelectAll"))
                    {
                        if (!reader.HasRows)
                        {
                            collectionResult.Success = false;
                            collectionResult.FailureMessage = string.Format(CultureInfo.CurrentCulture, UserMessages.RECORD_NOT_FOUND,"Country");
                            return collectionResult;
                        }

                        // Data is the whole collection in the order the reader returned it, with
                        // no paging applied here.
                        collectionResult.Data = ReadDataReader(reader);
                    }
                }

                collectionResult.Success = true;
                collectionResult.FailureMessage = string.Empty;
            }
            catch (SqlException sqlException)
            {
                collectionResult.Success = false;
                if (sqlException.Number > int.Parse(ErrorMessages.SQLSERVER_SYSTEM_ERROR_RANGE, NumberStyles.Number, CultureInfo.InvariantCulture))
                {
                    collectionResult.FailureMessage = sqlException.Message;
                }
                else
                {
                    collectionResult.FailureMessage = string.Format(UserMessages.COMMON_ERROR_MESSAGE, CultureInfo.CurrentCulture);
                    LoggerDataAccess.Log(this.GetType().Name, MethodBase.GetCurrentMethod().Name, sqlException);
                }
            }

            return collectionResult;
        }

        /// <summary>
        /// This method is used to save values of Country.
        /// </summary>
        /// <param name="data">Country Instance</param>
        /// <returns>Result instance</returns>
        public override Result<int> Insert(Country data)
        {
            Result<int> result = new Result<int> { Success = false };

            try
            {
                // This check has to come before the parameter array, because building it reads
                // data.Id, data.Name, data.Code and data.Flag.
                if (data == null)
                {
                    result.Success = false;
                    result.FailureMessage = string.Format(CultureInfo.CurrentCulture, UserMessages.PARAMETER_IS_NULL, "data");
                    return result;
                }

                // @Id is an Output parameter, so data.Id only seeds it; after execution its Value
                // holds whatever key the procedure assigned.
                SqlParameter[] parameter = {
                                               Helper.CreateParameter("@Id"												,ParameterDirection.Output	,SqlDbType.Int					,4	, data.Id													),
                                               Helper.CreateParameter("@Name"												,ParameterDirection.Input	,SqlDbType.VarChar				,45	, data.Name													),
                                               Helper.CreateParameter("@Code"												,ParameterDirection.Input	,SqlDbType.VarChar				,10	, data.Code													),
                                               Helper.CreateParameter("@Flag"												,ParameterDirection.Input	,SqlDbType.VarChar					, data.Flag													)
                                           };

                using (Helper helper = new Helper())
                {
                    // The scalar return value is ignored; the new key is read from the output
                    // parameter, which is filled only once the command has run.
                    helper.ExecuteSpReturnScalar("Country_Insert", parameter);
                    // This lookup finds the @Id entry built above; the lambda matches on the exact
                    // name, so renaming that parameter in one place and not the other would make
                    // this null.
                    SqlParameter parameterGeneratedValue = parameter.FirstOrDefault(p => p.ParameterName == "@Id");
                    // A DBNull Value (no key generated) becomes 0 and counts as failure below.
                    result.Data = Convert.IsDBNull(parameterGeneratedValue.Value) ? 0 : Convert.ToInt32(parameterGeneratedValue.Value);
                    // For example, if the procedure sets @Id to 17, Data is 17 and Success is true
                    // with the insert success message; if it sets 0, Data is 0 and the generic
                    // failure message is used.
                    result.Success = result.Data > 0 ? true : false;
                    result.FailureMessage = result.Success ? string.Empty : string.Format(CultureInfo.CurrentCulture, UserMessages.COMMON_ERROR_MESSAGE);
                    result.SuccessMessage = result.Success ? string.Format(CultureInfo.CurrentCulture, UserMessages.COUNTRY_INSERT_SUCCESS) : string.Empty;
                }
            }
            catch (SqlException sqlException)
            {
                result.Success = false;
                if (sqlException.Number > int.Parse(ErrorMessages.SQLSERVER_SYSTEM_ERROR_RANGE, NumberStyles.Number, CultureInfo.InvariantCulture))
                {
                    result.FailureMessage = sqlException.Message;
                }
                else
                {
                    result.FailureMessage = string.Format(CultureInfo.CurrentCulture, UserMessages.COMMON_ERROR_MESSAGE);
                    LoggerDataAccess.Log(this.GetType().Name, MethodBase.GetCurrentMethod().Name, sqlException);
                }
            }

            return result;
        }

        /// <summary>
        /// This method is used to save values of Country.
        /// </summary>
        /// <param name="data">Country Instance</param>
        /// <returns>Result instance</returns>
        public override Result<int> Update(Country data)
        {
            Result<int> result = new Result<int> { Success = false };

            try
            {
                if (data == null)
                {
                    result.Success = false;
                    result.FailureMessage = string.Format(CultureInfo.CurrentCulture, UserMessages.PARAMETER_IS_NULL, "data");
                    return result;
                }

                // Unlike Insert, @Id is an Input here and selects which existing row the procedure
                // changes.
                SqlParameter[] parameter = {
                                               Helper.CreateParameter("@Id"												,ParameterDirection.Input	,SqlDbType.Int					,4	, data.Id													),
                                               Helper.CreateParameter("@Name"												,ParameterDirection.Input	,SqlDbType.VarChar				,45	, data.Name													),
                                               Helper.CreateParameter("@Code"												,ParameterDirection.Input	,SqlDbType.VarChar				,10	, data.Code													),
                                               Helper.CreateParameter("@Flag"												,ParameterDirection.Input	,SqlDbType.VarChar					, data.Flag													)
                                           };

                using (Helper helper = new Helper())
                {
                    // The procedure selects the Id when a row was updated and 0 otherwise; null or
                    // DBNull becomes 0 and counts as failure.
                    object generatedParameterValue = helper.ExecuteSpReturnScalar("Country_Update", parameter);
                    // For example, a scalar of 5 gives Data 5 and success; a scalar of 0 gives
                    // failure with the generic message and no success message.
                    result.Data = Convert.IsDBNull(generatedParameterValue) ? 0 : Convert.ToInt32(generatedParameterValue);
                }

                result.Success = result.Data > 0 ? true : false;
                result.FailureMessage = result.Success ? string.Empty : string.Format(CultureInfo.CurrentCulture, UserMessages.COMMON_ERROR_MESSAGE);
                result.SuccessMessage = result.Success ? string.Format(CultureInfo.CurrentCulture, UserMessages.COUNTRY_UPDATE_SUCCESS) : string.Empty;
            }
            catch (SqlException sqlException)
            {
                result.Success = false;
                if (sqlException.Number > int.Parse(ErrorMessages.SQLSERVER_SYSTEM_ERROR_RANGE, NumberStyles.Number, CultureInfo.InvariantCulture))
                {
                    result.FailureMessage = sqlException.Message;
                }
                else
                {
                    result.FailureMessage = string.Format(CultureInfo.CurrentCulture, UserMessages.COMMON_ERROR_MESSAGE);
                    LoggerDataAccess.Log(this.GetType().Name, MethodBase.GetCurrentMethod().Name, sqlException);
                }
            }

            return result;
        }

        /// <summary>
        /// This method is used to delete value from Country based on Id.
        /// </summary>
        /// <param name="key">ID</param>
        /// <returns>Result instance</returns>
        public override Result<int> Delete(int key)
        {
            Result<int> result = new Result<int> { Success = false };

            try
            {
                SqlParameter[] parameter = {
                                               Helper.CreateParameter("@Id",ParameterDirection.Input,SqlDbType.Int,4,key)
                                           };

                using (Helper helper = new Helper())
                {
                    // Country_Delete reports its outcome as a scalar, converted the same way as in
                    // Update: DBNull becomes 0, and Convert.ToInt32 also turns a null result into
                    // 0.
                    object generatedParameterValue = helper.ExecuteSpReturnScalar("Country_Delete", parameter);
                    result.Data = Convert.IsDBNull(generatedParameterValue) ? 0 : Convert.ToInt32(generatedParameterValue);
                }

                // Any non-positive value, such as 0 when no row matched the key, yields the
                // generic failure message and an empty success message.
                result.Success = result.Data > 0 ? true : false;
                result.FailureMessage = result.Success ? string.Empty : string.Format(CultureInfo.CurrentCulture, UserMessages.COMMON_ERROR_MESSAGE);
                result.SuccessMessage = result.Success ? string.Format(CultureInfo.CurrentCulture, UserMessages.COUNTRY_DELETE_SUCCESS) : string.Empty;
            }
            catch (SqlException sqlException)
            {
                result.Success = false;
                if (sqlException.Number > int.Parse(ErrorMessages.SQLSERVER_SYSTEM_ERROR_RANGE, NumberStyles.Number, CultureInfo.InvariantCulture))
                {
                    result.FailureMessage = sqlException.Message;
                }
                else
                {
                    result.FailureMessage = string.Format(CultureInfo.CurrentCulture, UserMessages.COMMON_ERROR_MESSAGE);
                    LoggerDataAccess.Log(this.GetType().Name, MethodBase.GetCurrentMethod().Name, sqlException);
                }
            }

            return result;
        }

        /// <summary>
		/// This method is used to read datareader values into collection of Country.
		/// </summary>
        /// <param name="reader">SqlDataReader instance</param>
		/// <returns>Collection instance</returns>
        protected Collection<Country> ReadDataReader(SqlDataReader reader)
		{
            // Passing a null reader throws instead of returning a Result, so callers must hand in
            // the reader they just opened.
            if (reader == null) { throw new ArgumentNullException("reader"); }

            Collection<Country> collection = new Collection<Country>();
            // Column positions are resolved once before the loop; if the result set lacks Id, Name
            // or Code, GetOrdinal throws IndexOutOfRangeException, which the callers' SqlException
            // handlers do not catch.
            int ordid = reader.GetOrdinal("Id");
            int ordname = reader.GetOrdinal("Name");
            int ordcode = reader.GetOrdinal("Code");

            // Read advances one row per pass and returns false after the last row, so an empty
            // reader yields an empty collection.
            while (reader.Read())
			{
				// A NULL Id becomes 0 and a NULL Name or Code becomes null; Flag is not read, so
				// it keeps its default on every Country built here.
				Country data = new Country 	{
                                                Id			    = reader.IsDBNull(ordid)	? 0    : reader.GetInt32(ordid),
                                                Name		    = reader.IsDBNull(ordname)	? null : reader.GetString(ordname),
                                                Code		    = reader.IsDBNull(ordcode)	? null : reader.GetString(ordcode)
				};

				collection.Add(data);
			}

            return collection;
        }
    }
}
