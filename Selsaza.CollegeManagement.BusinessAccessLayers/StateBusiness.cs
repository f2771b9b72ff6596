/*
 * Forwards state lookup, listing and writes to StateDataAccess unchanged, and adds a lookup of the
 * states that belong to one country; SearchBy is not overridden and throws.
 */
using System;
using Selsaza.CollegeManagement.BusinessObjects;
using Selsaza.CollegeManagement.DataAccessLayers;

namespace Selsaza.CollegeManagement.BusinessAccessLayers
{
    public class StateBusiness : Business<State, int>
    {
        public StateBusiness() : this(new StateDataAccess()) { }
        private readonly StateDataAccess _stateDataAccess;

        public StateBusiness(StateDataAccess stateDataAccess)
        {
            _stateDataAccess = stateDataAccess;
        }

        public override Result<State> SelectBy(Int32 key)
        {
            return _stateDataAccess.SelectBy(key);
        }

        /// <summary>
        /// Not part of the base contract, so it can be called only through a StateBusiness
        /// reference; the key is a country id, and the result is a CollectionResult rather than the
        /// paged result that SelectAll gives.
        /// </summary>
        public CollectionResult<State> SelectByCountryId(Int32 key)
        {
            return _stateDataAccess.SelectByCountryId(key);
        }
        public override PagedCollectionResult<State> SelectAll()
        {
            return _stateDataAccess.SelectAll();
        }

        public override Result<Int32> Insert(State data)
        {
            return _stateDataAccess.Insert(data);
        }

        public override Result<Int32> Update(State data)
        {
            return _stateDataAccess.Update(data);
        }

        public override Result<Int32> Delete(Int32 key)
        {
            return _stateDataAccess.Delete(key);
        }
    }
}
