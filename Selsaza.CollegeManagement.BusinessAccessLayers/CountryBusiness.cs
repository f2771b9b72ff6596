/*
 * Forwards country lookup, listing, insert, update and delete to CountryDataAccess and hands back
 * its results unchanged; SearchBy is left to the base and throws NotImplementedException.
 */
using Selsaza.CollegeManagement.BusinessObjects;
using Selsaza.CollegeManagement.DataAccessLayers;

namespace Selsaza.CollegeManagement.BusinessAccessLayers
{
    public class CountryBusiness : Business<Country, int>
    {
        /// <summary>
        /// Creates a CountryDataAccess and chains to the other constructor; the field is declared
        /// further down, but that does not matter because it is assigned in the chained
        /// constructor's body.
        /// </summary>
        public CountryBusiness() : this(new CountryDataAccess())
        {
            
        }
        private readonly CountryDataAccess _countryDataAccess;


        public CountryBusiness(CountryDataAccess countryDataAccess)
        {
            _countryDataAccess = countryDataAccess;
        }

        public override Result<Country> SelectBy(int key)
        {
            return _countryDataAccess.SelectBy(key);
        }

        public override PagedCollectionResult<Country> SelectAll()
        {
            return _countryDataAccess.SelectAll();
        }

        public override Result<int> Insert(Country data)
        {
            return _countryDataAccess.Insert(data);
        }

        public override Result<int> Update(Country data)
        {
            return _countryDataAccess.Update(data);
        }

        public override Result<int> Delete(int key)
        {
            return _countryDataAccess.Delete(key);
        }
    }
}
