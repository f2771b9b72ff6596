/*
 * Links a School to an Address under its own Id.
 */
namespace Selsaza.CollegeManagement.BusinessObjects
{
    public class SchoolAddress
    {
        public int Id { get; set; }

        public School School { get; set; }

        public Address Address { get; set; }
    }
}
