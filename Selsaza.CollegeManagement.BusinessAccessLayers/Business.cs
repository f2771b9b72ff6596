/*
 * Base for entity business classes keyed by TKey, where every operation is virtual and throws
 * NotImplementedException unless a subclass overrides it, so a missing override fails only when it
 * is called.
 */
using System;
using Selsaza.CollegeManagement.BusinessObjects;

namespace Selsaza.CollegeManagement.BusinessAccessLayers
{
    public abstract class Business<T, TKey>
    {
        public virtual Result<T> SelectBy(TKey key)
        {
            throw new NotImplementedException();
        }

        public virtual PagedCollectionResult<T> SelectAll()
        {
            throw new NotImplementedException();
        }

        /// <summary>
        /// CityBusiness, CountryBusiness, OrganizationBusiness, StateBusiness and UserBusiness do
        /// not override this, so it throws on each of them.
        /// </summary>
        public virtual PagedCollectionResult<T> SearchBy(SearchCriteria search)
        {
            throw new NotImplementedException();
        }

        public virtual Result<TKey> Insert(T data)
        {
            throw new NotImplementedException();
        }

        public virtual Result<TKey> Update(T data)
        {
            throw new NotImplementedException();
        }

        public virtual Result<TKey> Delete(TKey key)
        {
            throw new NotImplementedException();
        }
    }
}
