/*
 * Account kinds numbered from 1; Users.UserTypeString treats zero or below as no type.
 */
namespace Selsaza.CollegeManagement.BusinessObjects.Enums
{
    public enum UserType
    {
        Student = 1,
        Teacher = 2,
        Parent = 3,
        Staff = 4,
        Manager = 5,
        Admin = 6,
        SuperAdmin = 7
    }
}
