/*
 * Links an Organization to an Address under its own Id.
 */
namespace Selsaza.CollegeManagement.BusinessObjects
{
    public class OrganizationAddress
    {
        public int Id { get; set; }

        public Organization Organization { get; set; }

        public Address Address { get; set; }
    }
}
