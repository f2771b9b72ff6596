/*
 * Reads and writes State records through SQL Server stored procedures, returning Result wrappers
 * instead of throwing on database errors. Every operation builds SqlParameter arrays with
 * Helper.CreateParameter, runs one procedure inside a disposable Helper, and sets Success and the
 * message fields from what comes back. The select methods pass their open reader to
 * ReadDataReader, which turns rows into State objects. Each method catches only SqlException; any
 * other exception reaches the caller.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Data;
using System.Data.SqlClient;
using System.Globalization;
using System.Linq;
using System.Reflection;

using Selsaza.CollegeManagement.BusinessObjects;
using Selsaza.CollegeManagement.Common;
using Selsaza.CollegeManagement.DataAccessLayers.ADO;


namespace Selsaza.CollegeManagement.DataAccessLayers
{
    /// <summary>
    /// Binds the generic DataAccess contract to State entities keyed by int; each method opens and
    /// disposes its own Helper, so no connection state is shared between calls.
    /// </summary>
    public class StateDataAccess : DataAccess<State, int>
    {
        /// <summary>
        /// For Select Operation by Primary Key
        /// </summary>
        /// <param name="key">key as Id which is int</param>
        /// <returns>State</returns>
        public override Result<State> SelectBy(int key)
        {
            // Starting with Success false means any path that leaves early, including the catch
            // block, reports failure unless a later line sets it true.
            Result<State> result = new Result<State> { Success = false };
            try
            {
                SqlParameter[] parameters =
                {
                    Helper.CreateParameter("@Id",ParameterDirection.Input,SqlDbType.Int,4,key)
                    };
                // Returning from inside these using blocks still disposes the reader and then the
                // helper, so the early not-found exit closes the database resources too.
                using (Helper helper = new Helper())
                {
                    using (var reader = helper.ExecuteSpReturnDr("State_Select", parameters))
                    {
                        // An empty result set is reported as not found rather than as a general
                        // error, so callers can tell "no such Id" from a database fault.
                        if (reader.HasRows == false)
                        {
                            result.Success = false;
                            result.FailureMessage = string.Format(CultureInfo.CurrentCulture, UserMessages.RECORD_NOT_FOUND, "State");
                            return result;
                        }
                        var data = ReadDataReader(reader);
                        // Only the first row is kept; if the procedure returned several rows for
                        // one Id, the rest are silently dropped.
                        result.Data = data != null && data.Count > 0 ? data[0] : null;
                    }
                }
                // ReadDataReader always returns a collection, so Data here is null only when that
                // collection is empty.
                result.Success = result.Data != null;
                result.FailureMessage = result.Success ? string.Empty : string.Format(CultureInfo.CurrentCulture, UserMessages.COMMON_ERROR_MESSAGE);              
            }
            catch (SqlException e)
            {
                result.Success = false;
                // SqlException numbers above the configured threshold have their message passed
                // straight to the caller; numbers at or below it get the generic message and are
                // logged instead. For example, if the threshold parsed to 50000, error 50001 would
                // show its own text while 547 would be logged and hidden.
                if (e.Number > int.Parse(ErrorMessages.SQLSERVER_SYSTEM_ERROR_RANGE, NumberStyles.Number, CultureInfo.InvariantCulture))
                    result.FailureMessage = e.Message;
                else
                {
                    result.FailureMessage = string.Format(UserMessages.COMMON_ERROR_MESSAGE, CultureInfo.CurrentCulture);
                    // MethodBase.GetCurrentMethod().Name records which method failed, so the log
                    // entry names SelectBy without any hard-coded string.
                    LoggerDataAccess.Log(GetType().Name, MethodBase.GetCurrentMethod().Name, e);
                }
            }
            return result;
        }

        /// <summary>
        /// For Select Operation by By CountryId
        /// </summary>
        /// <param name="key">key as Countryid which is int</param>
        /// <returns>List of states</returns>
        public CollectionResult<State> SelectByCountryId(int key)
        {
            CollectionResult<State> result = new CollectionResult<State> { Success = false };
            try
            {
                SqlParameter[] parameters =
                {
                     Helper.CreateParameter("@CountryId",ParameterDirection.Input,SqlDbType.Int,4,key)
                    };
                using (Helper helper = new Helper())
                {
                    // Runs the country filter procedure; a country with no states takes the
                    // not-found branch below, not an empty successful list.
                    using (var reader = helper.ExecuteSpReturnDr("State_Select_By_CountryId", parameters))
                    {
                        if (reader.HasRows == false)
                        {
                            result.Success = false;
                            // Data is set to null explicitly, so callers checking this failure
                            // must not assume an empty collection.
                            result.Data = null;
                            result.FailureMessage = string.Format(CultureInfo.CurrentCulture, UserMessages.RECORD_NOT_FOUND, "State");
                            return result;
                        }
                        // Every state row for the country is kept, in the order the procedure
                        // returns them.
                        result.Data = ReadDataReader(reader);
                    }
                }
                result.Success = result.Data != null;
                result.FailureMessage = result.Success ? string.Empty : string.Format(CultureInfo.CurrentCulture, UserMessages.COMMON_ERROR_MESSAGE);              
            }
            catch (SqlException e)
            {
                result.Success = false;
                if (e.Number > int.Parse(ErrorMessages.SQLSERVER_SYSTEM_ERROR_RANGE, NumberStyles.Number, CultureInfo.InvariantCulture))
                    result.FailureMessage = e.Message;
                else
                {
                    result.FailureMessage = string.Format(UserMessages.COMMON_ERROR_MESSAGE, CultureInfo.CurrentCulture);
                    LoggerDataAccess.Log(GetType().Name, MethodBase.GetCurrentMethod().Name, e);
                }
            }
            return result;
        }

        /// <summary>
        /// For Select Operation All
        /// </summary>
        /// <returns>List of State</returns>
        public override PagedCollectionResult<State> SelectAll()
        {
            // The paged result type is filled without paging parameters; all rows from
            // State_SelectAll are loaded in one read.
            var result = new PagedCollectionResult<State> { Success = false };

            try
            {
                using (var helper = new Helper())
                {
                    // An empty parameter array is passed because the procedure takes no arguments.
                    using (var reader = helper.ExecuteSpReturnDr("State_SelectAll", new SqlParameter[0]))              
                    {
                        if (reader.HasRows == false)
                        {
                            result.Success = false;
                            result.FailureMessage = string.Format(CultureInfo.CurrentCulture, UserMessages.RECORD_NOT_FOUND, "State");
                            return result;
                        }
                        result.Data = ReadDataReader(reader);
                    }
                }
                // Success is set without checking Data, which is safe here because reaching this
                // line means the reader had rows and ReadDataReader produced a collection.
                result.Success = true;
                result.FailureMessage = string.Empty;                
            }
            catch (SqlException e)
            {
                result.Success = false;
                if (e.Number > int.Parse(ErrorMessages.SQLSERVER_SYSTEM_ERROR_RANGE, NumberStyles.Number, CultureInfo.InvariantCulture))
                    result.FailureMessage = e.Message;
                else
                {
                    result.FailureMessage = string.Format(UserMessages.COMMON_ERROR_MESSAGE, CultureInfo.CurrentCulture);
                    LoggerDataAccess.Log(GetType().Name, MethodBase.GetCurrentMethod().Name, e);
                }
            }
            return result;
        }

        /// <summary>
        /// For Insert Operation
        /// </summary>
        /// <param name="data">data as State</param>
        /// <returns>StateId</returns>
        public override Result<int> Insert(State data)
        {
            Result<int> result = new Result<int> { Success = false };
            try
            {
                // The null check sits inside the try but throws nothing; it returns a failure
                // result naming the parameter, matching how the other methods report errors.
                if (data == null)
                {
                    result.Success = false;
                    result.FailureMessage = string.Format(CultureInfo.CurrentCulture, UserMessages.PARAMETER_IS_NULL, "data");
                    return result;
                }
                //Creating Parameters
                SqlParameter[] parameters =
                {
                     Helper.CreateParameter("@StateId",     ParameterDirection.Output,    SqlDbType.Int,    4     , data.StateId),
                     Helper.CreateParameter("@StateName",     ParameterDirection.Input,    SqlDbType.VarChar,    45     , data.StateName),
                     Helper.CreateParameter("@CountryId",     ParameterDirection.Input,    SqlDbType.Int,    4     ,(int)data.Id)
                    };
                using (Helper helper = new Helper())
                {
                    /* Executes the Query and Return Value of Parameter Marked As Output */
                    helper.ExecuteSpReturnScalar("State_Insert", parameters);

                    // The new key comes from the output parameter, not from the scalar return
                    // value, which is ignored. The parameter is found by name, so renaming it in
                    // the array above would make this lookup return null.
                    var parameter = parameters.FirstOrDefault(p => p.ParameterName == "@StateId");
                    // DBNull means the procedure never assigned the output parameter; it becomes
                    // 0, which the next step treats as failure. For example, an output of 17 gives
                    // Data 17 and Success true.
                    result.Data = Convert.IsDBNull(parameter.Value) ? 0 : Convert.ToInt32(parameter.Value);
                }
                result.Success = result.Data > 0;
                result.FailureMessage = result.Success ? string.Empty : string.Format(CultureInfo.CurrentCulture, UserMessages.COMMON_ERROR_MESSAGE);
                // The success message is set only on success and the failure message only on
                // failure, so exactly one of them is non-empty on a completed call.
                result.SuccessMessage = result.Success ? string.Format(CultureInfo.CurrentCulture, UserMessages.STATE_INSERT_SUCCESS) : string.Empty;
            }
            catch (SqlException e)
            {
                result.Success = false;
                if (e.Number > int.Parse(ErrorMessages.SQLSERVER_SYSTEM_ERROR_RANGE, NumberStyles.Number, CultureInfo.InvariantCulture))
                    result.FailureMessage = e.Message;
                else
                {
                    result.FailureMessage = string.Format(CultureInfo.CurrentCulture, UserMessages.COMMON_ERROR_MESSAGE);
                    LoggerDataAccess.Log(GetType().Name, MethodBase.GetCurrentMethod().Name, e);
                }
            }
            return result;
        }

        /// <summary>
        /// For Update operation
        /// </summary>
        /// <param name="data">data as State</param>
        /// <returns>StateId</returns>
        public override Result<int> Update(State data)
        {
            // Update follows the same pattern as Insert, but @StateId is input only and the result
            // comes from the scalar value rather than an output parameter.
            Result<int> result = new Result<int> { Success = false };
            try
            {
                if (data == null)
                {
                    result.Success = false;
                    result.FailureMessage = string.Format(CultureInfo.CurrentCulture, UserMessages.PARAMETER_IS_NULL, "data");
                    return result;
                }
                //Creating Parameters
                SqlParameter[] parameters =
                {
                     Helper.CreateParameter("@StateId",     ParameterDirection.Input,     SqlDbType.Int,    4     , data.StateId),
                     Helper.CreateParameter("@StateName",     ParameterDirection.Input,    SqlDbType.VarChar,    45     , data.StateName),
                     Helper.CreateParameter("@CountryId",     ParameterDirection.Input,    SqlDbType.Int,    4     ,(int)data.Id)                 
                    };
                using (Helper helper = new Helper())
                {
                    // The procedure selects the StateId when a row was updated and 0 otherwise; a
                    // null or DBNull result becomes 0 and is reported as failure.
                    var output = helper.ExecuteSpReturnScalar("State_Update", parameters);
                    result.Data = Convert.IsDBNull(output) ? 0 : Convert.ToInt32(output);
                }
                // A returned 0, or a null scalar converted to 0, is reported with the generic
                // error, so "no matching row" and "nothing changed" are not distinguished from
                // other failures.
                result.Success = result.Data > 0;
                result.FailureMessage = result.Success ? string.Empty : string.Format(CultureInfo.CurrentCulture, UserMessages.COMMON_ERROR_MESSAGE);
                result.SuccessMessage = result.Success ? string.Format(CultureInfo.CurrentCulture, UserMessages.STATE_UPDATE_SUCCESS) : string.Empty;
            }
            catch (SqlException e)
            {
                result.Success = false;
                if (e.Number > int.Parse(ErrorMessages.SQLSERVER_SYSTEM_ERROR_RANGE, NumberStyles.Number, CultureInfo.InvariantCulture))
                    result.FailureMessage = e.Message;
                else
                {
                    result.FailureMessage = string.Format(CultureInfo.CurrentCulture, UserMessages.COMMON_ERROR_MESSAGE);
                    LoggerDataAccess.Log(GetType().Name, MethodBase.GetCurrentMethod().Name, e);
                }
            }
            return result;
        }

        /// <summary>
        /// For delete operation
        /// </summary>
        /// <param name="key">key as StateId which is int</param>
        /// <returns>StateId</returns>
        public override Result<int> Delete(int key)
        {
            // Delete needs no null check because the key is a value type; any int, including 0 or
            // a negative number, is sent to the procedure unchanged.
            Result<int> result = new Result<int> { Success = false };
            try
            {
                //Creating Parameters
                SqlParameter[] parameters =
                {
                     Helper.CreateParameter("@StateId",     ParameterDirection.Input,     SqlDbType.Int,    4     , key)                  
                    };
                using (Helper helper = new Helper())
                {
                    var output = helper.ExecuteSpReturnScalar("State_Delete", parameters);
                    // Convert.ToInt32 turns a null scalar into 0, and DBNull is handled
                    // explicitly, so both an empty result and a NULL cell end up as failure below.
                    result.Data = Convert.IsDBNull(output) ? 0 : Convert.ToInt32(output);
                }
                // Success depends entirely on the procedure returning a positive value; a delete
                // that affected rows but returned 0 would still be reported as a failure.
                result.Success = result.Data > 0;
                result.FailureMessage = result.Success ? string.Empty : string.Format(CultureInfo.CurrentCulture, UserMessages.COMMON_ERROR_MESSAGE);              
                result.SuccessMessage = result.Success ? string.Format(CultureInfo.CurrentCulture, UserMessages.STATE_DELETE_SUCCESS) : string.Empty;
            }
            catch (SqlException e)
            {
                result.Success = false;
                if (e.Number >int.Parse(ErrorMessages.SQLSERVER_SYSTEM_ERROR_RANGE, NumberStyles.Number, CultureInfo.InvariantCulture))
                    result.FailureMessage = e.Message;
                else
                {
                    result.FailureMessage = string.Format(CultureInfo.CurrentCulture,UserMessages.COMMON_ERROR_MESSAGE);
                    LoggerDataAccess.Log(GetType().Name, MethodBase.GetCurrentMethod().Name, e);
                }
            }
            return result;
        }

        /// <summary>
        /// For Common Reader Operation
        /// </summary>
        /// <param name="reader">reader as SqlReader</param>
        /// <returns>Collection of entity as State</returns>
        protected Collection<State> ReadDataReader(SqlDataReader reader)
        {

            // Unlike the public methods, this helper throws instead of returning a failure result,
            // because it is only called with readers those methods have just opened.
            if (reader == null)
                throw new ArgumentNullException("reader");
            
            var dataCollection = new Collection<State>();
            // Ordinals are looked up once before the loop instead of per row. GetOrdinal throws
            // IndexOutOfRangeException if the procedure's result set lacks any of the Id, Name or
            // CountryId columns.
            var stateIdOrdinal = reader.GetOrdinal("Id");
            var stateNameOrdinal = reader.GetOrdinal("Name");
            var countryIdOrdinal = reader.GetOrdinal("CountryId");
          
            while (reader.Read())
            {
                // NULL columns become 0 for the integer fields and null for the name, so a
                // returned StateId of 0 can mean either a NULL or a real zero key.
                var data = new State
                               {
                                   StateId = reader.IsDBNull(stateIdOrdinal) ? 0 : reader.GetInt32(stateIdOrdinal),
                                   StateName = reader.IsDBNull(stateNameOrdinal) ? null : reader.GetString(stateNameOrdinal),                              
                                   Id = reader.IsDBNull(countryIdOrdinal) ? 0 : reader.GetInt32(countryIdOrdinal)
                               };
                // Rows are added in reader order; if the reader has no rows, an empty collection
                // is returned, not null.
                dataCollection.Add(data);
            }
            return dataCollection;
        }

    }
}
