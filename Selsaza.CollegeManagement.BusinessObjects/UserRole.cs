/*
 * Links a Users record to a UserRoles role under its own Id.
 */
namespace Selsaza.CollegeManagement.BusinessObjects
{
    public class UserRole
    {
        public int Id { get; set; }

        public Users User { get; set; }

        public UserRoles Role { get; set; }
    }
}
