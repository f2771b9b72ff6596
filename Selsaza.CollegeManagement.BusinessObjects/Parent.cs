/*
 * Links a student to a parent, both held as Users records, under its own Id.
 */
namespace Selsaza.CollegeManagement.BusinessObjects
{
    public class Parent
    {
        public int Id { get; set; }

        public Users Student { get; set; }

        public Users StudentParent { get; set; }
    }
}
