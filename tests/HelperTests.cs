/*
 * Runs the ADO helper against a live database in which country 1 has two states. A static query
 * counts countries by name through a parameter, so a fresh connection can check what a transaction
 * left behind. The cases compare rollback with commit of an insert, and they compare one stored
 * procedure's rows read through a data reader with the same rows loaded into a DataTable.
 */
using System.Data;
using Selsaza.CollegeManagement.DataAccessLayers.ADO;
using Xunit;

namespace Selsaza.CollegeManagement.Tests
{
    public class HelperTests
    {
        /// <summary>
        /// Uses its own helper, so it sees only what other connections have finished with.
        /// </summary>
        static long CountriesNamed(string name)
        {
            using (var helper = new Helper())
            {
                // Convert.ToInt64 accepts whatever numeric type the scalar comes back as and
                // matches the long return type.
                return System.Convert.ToInt64(helper.ExecuteQueryReturnScalar("SELECT COUNT(*) FROM Country WHERE Name = @Name",
                    Helper.CreateParameter("@Name", ParameterDirection.Input, SqlDbType.VarChar, 45, name)));
            }
        }

        [Fact]
        public void RollbackDropsAndCommitKeepsARowInsertedInATransaction()
        {
            using (var helper = new Helper())
            {
                helper.BeginTransaction(IsolationLevel.ReadCommitted);
                // ExecuteQuery returns the affected row count, here the one inserted row.
                Assert.Equal(1, helper.ExecuteQuery("INSERT INTO Country (Name, Code) VALUES ('Rolled Back', 'RB')"));
                helper.RollbackTransaction();
            }
            // Checked after the first helper is disposed and on a new connection, so the
            // rolled-back row must be absent.
            Assert.Equal(0, CountriesNamed("Rolled Back"));

            using (var helper = new Helper())
            {
                helper.BeginTransaction(IsolationLevel.ReadCommitted);
                helper.ExecuteQuery("INSERT INTO Country (Name, Code) VALUES ('Committed', 'CM')");
                helper.CommitTransaction();
                // Deleting the committed row returns a count of 1, which proves it was stored, and
                // the delete leaves the table as it was.
                Assert.Equal(1, helper.ExecuteQuery("DELETE FROM Country WHERE Name = 'Committed'"));
            }
        }

        [Fact]
        public void ProcedureGivesTheSameRowsAsReaderAndAsDataTable()
        {
            using (var helper = new Helper())
            {
                // The first argument names the DataTable, and size 4 matches SqlDbType.Int.
                var table = helper.ExecuteSpReturnDt("States", "State_Select_By_CountryId",
                    Helper.CreateParameter("@CountryId", ParameterDirection.Input, SqlDbType.Int, 4, 1));
                using (var reader = helper.ExecuteSpReturnDr("State_Select_By_CountryId",
                    Helper.CreateParameter("@CountryId", ParameterDirection.Input, SqlDbType.Int, 4, 1)))
                {
                    // Rows are compared by position, so both reads must return the rows in the
                    // same order.
                    var row = 0;
                    while (reader.Read())
                    {
                        Assert.Equal(table.Rows[row]["Id"], reader.GetInt32(0));
                        Assert.Equal(table.Rows[row]["Name"], reader.GetString(1));
                        row++;
                    }
                    // Counting both sources separately catches a table with more rows than the
                    // reader, which the loop alone would not compare.
                    Assert.Equal(2, row);
                    Assert.Equal(2, table.Rows.Count);
                }
            }
        }
    }
}
