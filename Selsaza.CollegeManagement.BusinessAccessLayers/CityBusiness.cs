/*
 * Passes each city lookup, listing and write straight to CityDataAccess and returns its result
 * unchanged, with no checks of its own; SearchBy is not overridden and so throws
 * NotImplementedException.
 */
using System;
using Selsaza.CollegeManagement.BusinessObjects;
using Selsaza.CollegeManagement.DataAccessLayers;

namespace Selsaza.CollegeManagement.BusinessAccessLayers
{
    public class CityBusiness : Business<City, Int32>
    {
        private readonly CityDataAccess _cityDataAccess;

        /// <summary>
        /// Chains to the other constructor with a new CityDataAccess, so an instance holds a data
        /// access object before any method runs.
        /// </summary>
        public CityBusiness() : this(new CityDataAccess())
        {

        }
        /// <summary>
        /// Stores the given instance as is; a null here shows up only as a NullReferenceException
        /// at the first call.
        /// </summary>
        public CityBusiness(CityDataAccess cityDataAccess)
        {
            _cityDataAccess = cityDataAccess;
        }
        public override Result<City> SelectBy(Int32 key)
        {
            return _cityDataAccess.SelectBy(key);
        }

        public override PagedCollectionResult<City> SelectAll()
        {
            return _cityDataAccess.SelectAll();
        }

        public override Result<int> Insert(City data)
        {
            return _cityDataAccess.Insert(data);
        }

        public override Result<int> Update(City data)
        {
            return _cityDataAccess.Update(data);
        }

        public override Result<Int32> Delete(Int32 key)
        {
            return _cityDataAccess.Delete(key);
        }
    }
}
