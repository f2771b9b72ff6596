/*
 * Links two Users records, User and Friend, under its own Id.
 */
namespace Selsaza.CollegeManagement.BusinessObjects
{
    public class Friends
    {
        public int Id { get; set; }
        public Users User { get; set; }
        public Users Friend { get; set; }
    }
}
