/*
 * Exposes only organization lookup by id, forwarded to OrganizationDataAccess; SelectAll,
 * SearchBy, Insert, Update and Delete keep the base versions and throw NotImplementedException.
 */
using Selsaza.CollegeManagement.BusinessObjects;
using Selsaza.CollegeManagement.DataAccessLayers;

namespace Selsaza.CollegeManagement.BusinessAccessLayers
{
    public class OrganizationBusiness : Business<Organization, int>
    {
        /// <summary>
        /// Chains to the other constructor with a new OrganizationDataAccess.
        /// </summary>
        public OrganizationBusiness() : this(new OrganizationDataAccess()) { }
        private readonly OrganizationDataAccess _organizationDataAccess;

        public OrganizationBusiness(OrganizationDataAccess organizationDataAccess)
        {
            _organizationDataAccess = organizationDataAccess;
        }

        public override Result<Organization> SelectBy(int key)
        {
            return _organizationDataAccess.SelectBy(key);
        }
    }
}
