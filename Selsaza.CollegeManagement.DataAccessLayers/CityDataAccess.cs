/*
 * Maps City records to and from SQL Server stored procedures and wraps every outcome in a Result
 * object instead of throwing for database errors. Each operation builds its parameters with
 * Helper.CreateParameter, opens a fresh Helper (and so its own connection) in a using block, runs
 * one procedure, and turns the returned rows, scalar or output parameter into Data, Success and a
 * message. Reads go through ReadDataReader, which maps the Id, Name and StateId columns.
 * SqlExceptions are split by error number: those above a configured threshold pass their server
 * message to the caller, and the rest get a generic message and are logged.
 */
using System;
using System.Collections.ObjectModel;
using System.Data;
using System.Data.SqlClient;
using System.Globalization;
using System.Linq;
using System.Reflection;
using Selsaza.CollegeManagement.BusinessObjects;
using Selsaza.CollegeManagement.Common;
using Selsaza.CollegeManagement.DataAccessLayers.ADO;

namespace Selsaza.CollegeManagement.DataAccessLayers {
	/// <summary>
	/// Data access layer for City
	/// </summary>
	public class CityDataAccess : DataAccess<City, int> {
		#region DataAccess<City, int> Members

		/// <summary>
		/// Gets City based on the primary key
		/// </summary>
		/// <param name="key">City primary key</param>
		/// <returns>Result, which contains Success information and single City object.</returns>
		public override Result<City> SelectBy(int key) {
			Result<City> result = new Result<City> {
				Success = false
			};

			try {
				SqlParameter[] sqlParams = {
					// City ID
					Helper.CreateParameter("@CityId", ParameterDirection.Input, SqlDbType.Int, 4, key)
				};

				using (Helper helper = new Helper()) {
					// Helper opens the reader with CommandBehavior.CloseConnection, so disposing
					// dr closes the connection, and the helper's Dispose then only disposes the
					// already closed connection.
					using (SqlDataReader dr = helper.ExecuteSpReturnDr("City_Select", sqlParams)) {
						// A key with no row is reported as RECORD_NOT_FOUND for "City", and
						// returning inside both using blocks still disposes the reader and the
						// helper.
						if (!dr.HasRows) {
							result.Success = false;
							result.FailureMessage = String.Format(CultureInfo.CurrentCulture, UserMessages.RECORD_NOT_FOUND, "City");
							return result;
						}

						// Read data from DataReader
						Collection<City> data = ReadDataReader(dr);
						// Only the first row is kept; if the procedure returns several rows for
						// one key, the rest are read into the collection but dropped.
						result.Data = (data != null && data.Count > 0) ? data[0] : null;
					}
				}

				// Success follows Data, so the generic error message appears only when a row
				// existed but produced no City.
				result.Success = (result.Data != null);
				result.FailureMessage = result.Success ? String.Empty : String.Format(CultureInfo.CurrentCulture, UserMessages.COMMON_ERROR_MESSAGE);
			} catch (SqlException ex) {
				result.Success = false;
				// Error numbers above the value parsed from
				// ErrorMessages.SQLSERVER_SYSTEM_ERROR_RANGE show the server message to the caller
				// as is; numbers at or below it are replaced by the generic message and logged
				// with class and method name. Only SqlException is caught, so other exceptions,
				// such as a missing column in ReadDataReader, reach the caller.
				if (ex.Number > Int32.Parse(ErrorMessages.SQLSERVER_SYSTEM_ERROR_RANGE, NumberStyles.Number, CultureInfo.InvariantCulture)) {
					result.FailureMessage = ex.Message;
				} else {
					result.FailureMessage = String.Format(UserMessages.COMMON_ERROR_MESSAGE, CultureInfo.CurrentCulture);
					LoggerDataAccess.Log(GetType().Name, MethodBase.GetCurrentMethod().Name, ex);
				}
			}

			return result;
		}

		/// <summary>
		/// Returns all City records
		/// </summary>
		/// <returns>Results, which contains Success information and collection of City objects.</returns>
		public override PagedCollectionResult<City> SelectAll() {
			PagedCollectionResult<City> results = new PagedCollectionResult<City> {
				Success = false
			};

			try {
				using (Helper helper = new Helper()) {
					using (SqlDataReader dr = helper.ExecuteSpReturnDr("City_SelectAll")) {
						// An empty result set counts as a failure with RECORD_NOT_FOUND, not as
						// success with an empty collection.
						if (!dr.HasRows) {
							results.Success = false;
							results.FailureMessage = String.Format(CultureInfo.CurrentCulture, UserMessages.RECORD_NOT_FOUND, "City");
							return results;
						}

						// Read data from DataReader
						results.Data = ReadDataReader(dr);
					}
				}

				results.Success = true;
				results.FailureMessage = String.Empty;
			} catch (SqlException ex) {
				results.Success = false;
				if (ex.Number > Int32.Parse(ErrorMessages.SQLSERVER_SYSTEM_ERROR_RANGE, NumberStyles.Number, CultureInfo.InvariantCulture)) {
					results.FailureMessage = ex.Message;
				} else {
					results.FailureMessage = String.Format(UserMessages.COMMON_ERROR_MESSAGE, CultureInfo.CurrentCulture);
					LoggerDataAccess.Log(GetType().Name, MethodBase.GetCurrentMethod().Name, ex);
				}
			}

			return results;
		}

		/// <summary>
		/// Inserts a City record
		/// </summary>
		/// <param name="data">City object, to be inserted.</param>
		/// <returns>Result, which contains Success information and primary key value of newly inserted record.</returns>
		public override Result<int> Insert(City data) {
			Result<int> result = new Result<int> {
				Success = false
			};

			try {
				// A null City is rejected before any connection is opened.
				if (data == null) {
					result.Success = false;
					result.FailureMessage = String.Format(CultureInfo.CurrentCulture, UserMessages.PARAMETER_IS_NULL, "data");
					return result;
				}

				// @CityId is an Output parameter, so data.CityId is not sent and the procedure
				// writes the new key into it; the size of 45 on @CityName cuts longer names to 45
				// characters.
				SqlParameter[] sqlParams = {
					// City ID
					Helper.CreateParameter("@CityId", ParameterDirection.Output, SqlDbType.Int, 4, data.CityId),
					// Name
					Helper.CreateParameter("@CityName", ParameterDirection.Input, SqlDbType.VarChar, 45, data.CityName),
					// State ID
					Helper.CreateParameter("@StateId", ParameterDirection.Input, SqlDbType.Int, 4, data.StateId)
				};

				using (Helper helper = new Helper()) {
					// The scalar result is ignored, and the new key is read from the output
					// parameter, whose Value is filled after the command has run.
					helper.ExecuteSpReturnScalar("City_Insert", sqlParams);

					SqlParameter returnValue = sqlParams.FirstOrDefault(p => p.ParameterName == "@CityId");

					// A DBNull key becomes 0 and is reported as failure with the generic message;
					// for example, an output of 12 gives Data 12 and Success true.
					result.Data = (Convert.IsDBNull(returnValue.Value) ? 0 : Convert.ToInt32(returnValue.Value));

					result.Success = (result.Data > 0);
					result.FailureMessage = result.Success ? String.Empty : String.Format(CultureInfo.CurrentCulture, UserMessages.COMMON_ERROR_MESSAGE);
					result.SuccessMessage = result.Success ? String.Format(CultureInfo.CurrentCulture, UserMessages.CITY_INSERT_SUCCESS) : String.Empty;
				}
			} catch (SqlException ex) {
				result.Success = false;
				if (ex.Number > Int32.Parse(ErrorMessages.SQLSERVER_SYSTEM_ERROR_RANGE, NumberStyles.Number, CultureInfo.InvariantCulture)) {
					result.FailureMessage = ex.Message;
				} else {
					result.FailureMessage = String.Format(CultureInfo.CurrentCulture, UserMessages.COMMON_ERROR_MESSAGE);
					LoggerDataAccess.Log(GetType().Name, MethodBase.GetCurrentMethod().Name, ex);
				}
			}

			return result;
		}

		/// <summary>
		/// Updates City.
		/// </summary>
		/// <param name="data">City object.</param>
		/// <returns>Result, which contains Success information and primary key value of updated record.</returns>
		public override Result<int> Update(City data) {
			Result<int> result = new Result<int> {
				Success = false
			};

			try {
				if (data == null) {
					result.Success = false;
					result.FailureMessage = String.Format(CultureInfo.CurrentCulture, UserMessages.PARAMETER_IS_NULL, "data");
					return result;
				}

				SqlParameter[] sqlParams = {
					// City ID
					Helper.CreateParameter("@CityId", ParameterDirection.Input, SqlDbType.Int, 4, data.CityId),
					// Name
					Helper.CreateParameter("@CityName", ParameterDirection.Input, SqlDbType.VarChar, 45, data.CityName),
					// State ID
					Helper.CreateParameter("@StateId", ParameterDirection.Input, SqlDbType.Int, 4, data.StateId)
				};

				using (Helper helper = new Helper()) {
					// The procedure selects the key when a row was updated and 0 otherwise.
					Object returnValue = helper.ExecuteSpReturnScalar("City_Update", sqlParams);

					// Convert.ToInt32 turns a null scalar, as when the procedure returns no row,
					// into 0, and DBNull is mapped to 0 explicitly, so both end as a failure with
					// the generic message.
					result.Data = (Convert.IsDBNull(returnValue) ? 0 : Convert.ToInt32(returnValue));
				}

				result.Success = (result.Data > 0);
				result.FailureMessage = result.Success ? String.Empty : String.Format(CultureInfo.CurrentCulture, UserMessages.COMMON_ERROR_MESSAGE);
				result.SuccessMessage = result.Success ? String.Format(CultureInfo.CurrentCulture, UserMessages.CITY_UPDATE_SUCCESS) : String.Empty;
			} catch (SqlException ex) {
				result.Success = false;
				if (ex.Number > Int32.Parse(ErrorMessages.SQLSERVER_SYSTEM_ERROR_RANGE, NumberStyles.Number, CultureInfo.InvariantCulture)) {
					result.FailureMessage = ex.Message;
				} else {
					result.FailureMessage = String.Format(CultureInfo.CurrentCulture, UserMessages.COMMON_ERROR_MESSAGE);
					LoggerDataAccess.Log(GetType().Name, MethodBase.GetCurrentMethod().Name, ex);
				}
			}

			return result;
		}

		/// <summary>
		/// Deletes record for given City key
		/// </summary>
		/// <param name="key">Key</param>
		/// <returns>Result object, which contains Success information and primary key value of deleted record.</returns>
		public override Result<int> Delete(int key) {
			Result<int> result = new Result<int> {
				Success = false
			};

			try {
				SqlParameter[] sqlParams = {
					// City ID
					Helper.CreateParameter("@CityId", ParameterDirection.Input, SqlDbType.Int, 4, key)
				};

				using (Helper helper = new Helper()) {
					Object returnValue = helper.ExecuteSpReturnScalar("City_Delete", sqlParams);

					// The scalar is read the same way as in Update: null, DBNull or a value of 0
					// or below gives Success false, and a positive key gives the delete success
					// message.
					result.Data = (Convert.IsDBNull(returnValue) ? 0 : Convert.ToInt32(returnValue));
				}

				result.Success = (result.Data > 0);
				result.FailureMessage = result.Success ? String.Empty : String.Format(CultureInfo.CurrentCulture, UserMessages.COMMON_ERROR_MESSAGE);
				result.SuccessMessage = result.Success ? String.Format(CultureInfo.CurrentCulture, UserMessages.CITY_DELETE_SUCCESS) : String.Empty;
			} catch (SqlException ex) {
				result.Success = false;
				if (ex.Number > Int32.Parse(ErrorMessages.SQLSERVER_SYSTEM_ERROR_RANGE, NumberStyles.Number, CultureInfo.InvariantCulture)) {
					result.FailureMessage = ex.Message;
				} else {
					result.FailureMessage = String.Format(CultureInfo.CurrentCulture, UserMessages.COMMON_ERROR_MESSAGE);
					LoggerDataAccess.Log(GetType().Name, MethodBase.GetCurrentMethod().Name, ex);
				}
			}

			return result;
		}

		#endregion DataAccess<City, int> Members

		#region Helper Methods

		/// <summary>
		/// Reads the data from DataReader
		/// </summary>
		/// <param name="reader">DataReader</param>
		/// <returns>Collection of City</returns>
		protected Collection<City> ReadDataReader(SqlDataReader reader) {
			// A null reader throws ArgumentNullException, which the calling methods do not catch
			// because they handle only SqlException.
			if (reader == null) {
				throw new ArgumentNullException("reader");
			}

			Collection<City> data = new Collection<City>();
			// Column ordinals are looked up once before the loop, and a result set without Id,
			// Name or StateId makes GetOrdinal throw.
			int idColumn = reader.GetOrdinal("Id");
			int nameColumn = reader.GetOrdinal("Name");
			int stateIdColumn = reader.GetOrdinal("StateId");
			while (reader.Read()) {
				// SQL NULLs map to 0 for the integer columns and to null for the name, so a City
				// with CityId 0 can come from a NULL Id.
				City newData = new City {
					CityId = reader.IsDBNull(idColumn) ? 0 : reader.GetInt32(idColumn),
					CityName = reader.IsDBNull(nameColumn) ? null : reader.GetString(nameColumn),
					StateId = reader.IsDBNull(stateIdColumn) ? 0 : reader.GetInt32(stateIdColumn),
				};
				data.Add(newData);
			}

			return data;
		}

		#endregion Helper Methods
	}
}
