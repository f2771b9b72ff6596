/*
 * Exercises the country, state and city business classes against the database, each result
 * carrying Success, Data and a success or failure message. Each CRUD case inserts its own row and
 * uses the key returned in Data to select, update and list. It then deletes that row and checks
 * the key no longer works. Other cases rely on existing rows: country 1 with two states and
 * country 3 with none. The last case reads log4net output from a memory appender to confirm that a
 * failed delete is logged and reported with the common message.
 */
using System.Linq;
using log4net;
using log4net.Appender;
using log4net.Core;
using Selsaza.CollegeManagement.BusinessAccessLayers;
using Selsaza.CollegeManagement.BusinessObjects;
using Selsaza.CollegeManagement.Common;
using Xunit;

namespace Selsaza.CollegeManagement.Tests
{
    public class LocationBusinessTests
    {
        [Fact]
        public void CountryInsertSelectUpdateListDelete()
        {
            var business = new CountryBusiness();
            var inserted = business.Insert(new Country { Name = "Bhutan", Code = "BT" });
            // The failure message becomes the assertion text, so a failed insert shows why it
            // failed.
            Assert.True(inserted.Success, inserted.FailureMessage);
            Assert.Equal(UserMessages.COUNTRY_INSERT_SUCCESS, inserted.SuccessMessage);

            // Insert returns the new key in Data, and every later call uses that key.
            Assert.Equal("Bhutan", business.SelectBy(inserted.Data).Data.Name);
            Assert.True(business.Update(new Country { Id = inserted.Data, Name = "Bhutan Kingdom", Code = "BT" }).Success);
            Assert.Contains(business.SelectAll().Data, c => c.Id == inserted.Data && c.Name == "Bhutan Kingdom");

            var deleted = business.Delete(inserted.Data);
            Assert.True(deleted.Success);
            Assert.Equal(inserted.Data, deleted.Data);
            // After deletion, both select and update by the same key report failure instead of
            // succeeding on nothing.
            Assert.False(business.SelectBy(inserted.Data).Success);
            Assert.False(business.Update(new Country { Id = inserted.Data, Name = "Bhutan", Code = "BT" }).Success);
        }

        [Fact]
        public void StateInsertSelectUpdateListDelete()
        {
            var business = new StateBusiness();
            // For states, Id holds the country key and StateId the state's own key, as the update
            // below shows.
            var inserted = business.Insert(new State { StateName = "Bagmati", Id = 3 });
            Assert.True(inserted.Success, inserted.FailureMessage);

            var selected = business.SelectBy(inserted.Data).Data;
            Assert.Equal("Bagmati", selected.StateName);
            // Confirms the country key survives the round trip.
            Assert.Equal(3, selected.Id);
            Assert.True(business.Update(new State { StateId = inserted.Data, StateName = "Bagmati Province", Id = 3 }).Success);
            Assert.Contains(business.SelectAll().Data, s => s.StateId == inserted.Data && s.StateName == "Bagmati Province");

            var deleted = business.Delete(inserted.Data);
            Assert.True(deleted.Success);
            Assert.Equal(UserMessages.STATE_DELETE_SUCCESS, deleted.SuccessMessage);
        }

        [Fact]
        public void CityInsertSelectUpdateListDelete()
        {
            var business = new CityBusiness();
            var inserted = business.Insert(new City { CityName = "Vadodara", StateId = 1 });
            Assert.True(inserted.Success, inserted.FailureMessage);

            var selected = business.SelectBy(inserted.Data).Data;
            Assert.Equal("Vadodara", selected.CityName);
            // Confirms the state key survives the round trip.
            Assert.Equal(1, selected.StateId);
            Assert.True(business.Update(new City { CityId = inserted.Data, CityName = "Baroda", StateId = 1 }).Success);
            Assert.Contains(business.SelectAll().Data, c => c.CityId == inserted.Data && c.CityName == "Baroda");

            var deleted = business.Delete(inserted.Data);
            Assert.True(deleted.Success);
            Assert.Equal(UserMessages.CITY_DELETE_SUCCESS, deleted.SuccessMessage);
            // Updating a deleted key fails, as in the country case.
            Assert.False(business.Update(new City { CityId = inserted.Data, CityName = "Baroda", StateId = 1 }).Success);
        }

        [Fact]
        public void StatesByCountryAreListedAndACountryWithoutStatesFails()
        {
            var business = new StateBusiness();

            // Country 1 must have exactly these two states in this order, so extra rows or a
            // different sort would fail the test.
            var india = business.SelectByCountryId(1);
            Assert.True(india.Success);
            Assert.Equal(new[] { "Gujarat", "Maharashtra" }, india.Data.Select(s => s.StateName));

            var nepal = business.SelectByCountryId(3);
            // A country without states is reported as failure with null Data, not as success with
            // an empty list.
            Assert.False(nepal.Success);
            Assert.Null(nepal.Data);
        }

        [Fact]
        public void SelectByAMissingKeyIsNotFound()
        {
            // Key 99999 is assumed absent, and both classes return the same not-found message.
            Assert.Equal(UserMessages.RECORD_NOT_FOUND, new CityBusiness().SelectBy(99999).FailureMessage);
            Assert.Equal(UserMessages.RECORD_NOT_FOUND, new CountryBusiness().SelectBy(99999).FailureMessage);
        }

        [Fact]
        public void DeletingACountryThatHasStatesIsASystemErrorThatIsLogged()
        {
            // Configure reads the log4net settings from the test configuration, which must declare
            // exactly one MemoryAppender for Single to succeed.
            log4net.Config.XmlConfigurator.Configure();
            var memory = LogManager.GetRepository().GetAppenders().OfType<MemoryAppender>().Single();
            // Clearing first drops events left by earlier tests, so only this delete's entries are
            // counted.
            memory.Clear();

            // Country 1 still has states, so the database refuses the delete on its foreign key.
            var result = new CountryBusiness().Delete(1);

            Assert.False(result.Success);
            // The caller gets only the common message, while the exception detail goes to the log.
            Assert.Equal(UserMessages.COMMON_ERROR_MESSAGE, result.FailureMessage);
            var entry = Assert.Single(memory.GetEvents());
            Assert.Equal(Level.Error, entry.Level);
            // The entry is logged under the data-access logger name, with the database exception
            // attached.
            Assert.Equal("CountryDataAccess", entry.LoggerName);
            Assert.Contains("foreign key", entry.ExceptionObject.Message);
        }
    }
}
