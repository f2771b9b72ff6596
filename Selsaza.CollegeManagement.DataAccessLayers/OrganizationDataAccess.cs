/*
 * Loads the organization record as an Organization with its Address. SelectBy runs
 * Organization_Select with no parameters, returns the not-found result when the reader is empty,
 * and otherwise passes the reader to ReadDataReader. ReadDataReader builds both objects from the
 * first row, where organization and address columns sit side by side. SQL errors follow the same
 * threshold rule as the other data-access classes: higher-numbered errors pass their own message
 * through, lower ones get the generic message and are logged.
 */
using System;
using Selsaza.CollegeManagement.BusinessObjects;
using System.Data.SqlClient;
using System.Data;
using Selsaza.CollegeManagement.DataAccessLayers.ADO;
using Selsaza.CollegeManagement.Common;
using System.Globalization;
using System.Reflection;

namespace Selsaza.CollegeManagement.DataAccessLayers
{
    public class OrganizationDataAccess : DataAccess<Organization, int>
    {
        public override Result<Organization> SelectBy(int key)
        {
            // Success is not initialized here; each path below sets it explicitly before
            // returning.
            Result<Organization> result = new Result<Organization>();

            try
            {
                using (Helper helper = new Helper())
                {
                    // The procedure takes no parameters, so the key argument plays no part in
                    // which row comes back.
                    using (SqlDataReader reader = helper.ExecuteSpReturnDr("Organization_Select"))
                    {
                        // This check is what makes the single unchecked Read in ReadDataReader
                        // land on a real row.
                        if (!reader.HasRows)
                        {
                            result.Success = false;
                            result.FailureMessage = string.Format(CultureInfo.CurrentCulture, UserMessages.RECORD_NOT_FOUND, "Organization");
                            return result;
                        }

                        result.Data = ReadDataReader(reader);
                    }
                }

                result.Success = true;
                result.FailureMessage = string.Empty;
            }
            catch (SqlException sqlException)
            {
                result.Success = false;
                // On a SQL error Data is cleared, so a failed result never carries a partly built
                // Organization.
                result.Data = null;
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
        /// Reads only the current first row: organization columns go into Organization and address
        /// columns into a nested Address, so both must come back in the same row of one result set.
        /// </summary>
        protected Organization ReadDataReader(SqlDataReader reader)
		{
            if (reader == null) { throw new ArgumentNullException("reader"); }

            // Every column name must be present in the result set, since GetOrdinal throws
            // IndexOutOfRangeException for a missing one, and that exception is not a
            // SqlException.
            int ordId = reader.GetOrdinal("OrgId");
            int ordName = reader.GetOrdinal("OrgName");
            int ordOwner = reader.GetOrdinal("OwnerName");
            int ordAddrId = reader.GetOrdinal("AddrId");
            int ordAddrName = reader.GetOrdinal("AddrName");
            int ordAddress1 = reader.GetOrdinal("Address1");
            int ordAddress2 = reader.GetOrdinal("Address2");
            int ordCity = reader.GetOrdinal("CityId");
            int ordZip = reader.GetOrdinal("Zip");
            int ordPhone = reader.GetOrdinal("Phone");
            int ordCell = reader.GetOrdinal("Cell");
            int ordFax = reader.GetOrdinal("Fax");
            int ordEmail = reader.GetOrdinal("Email");
            int ordWeb = reader.GetOrdinal("Website");

            // The return value of Read is not checked, so callers must have confirmed the reader
            // has rows; any further rows are left unread.
            reader.Read();
            // NULL AddrId or CityId becomes 0, and every NULL text column becomes null.
            Address address = new Address
            {
                Id = reader.IsDBNull(ordAddrId) ? 0 : reader.GetInt32(ordAddrId),
                Name = reader.IsDBNull(ordAddrName) ? null : reader.GetString(ordAddrName),
                Address1 = reader.IsDBNull(ordAddress1) ? null : reader.GetString(ordAddress1),
                Address2 = reader.IsDBNull(ordAddress2) ? null : reader.GetString(ordAddress2),
                CityId = reader.IsDBNull(ordCity) ? 0 : reader.GetInt32(ordCity),
                Zip = reader.IsDBNull(ordZip) ? null : reader.GetString(ordZip),
                Phone = reader.IsDBNull(ordPhone) ? null : reader.GetString(ordPhone),
                Cell = reader.IsDBNull(ordCell) ? null : reader.GetString(ordCell),
                Fax = reader.IsDBNull(ordFax) ? null : reader.GetString(ordFax),
                Email = reader.IsDBNull(ordEmail) ? null : reader.GetString(ordEmail),
                Website = reader.IsDBNull(ordWeb) ? null : reader.GetString(ordWeb)
            };

            // A NULL OrgId becomes 0 and NULL names become null, while Address always holds the
            // object built above, even when all its columns were NULL.
            Organization data = new Organization
			{
                OrgId	  = reader.IsDBNull(ordId)	   ? 0    : reader.GetInt32(ordId),
                OrgName	  = reader.IsDBNull(ordName)   ? null : reader.GetString(ordName),
                OwnerName = reader.IsDBNull(ordOwner)  ? null : reader.GetString(ordOwner),
                Address   = address
			};

            return data;
        }
    }
}
