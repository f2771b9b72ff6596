/*
 * Pairs a Course with a Subject, with no id of its own.
 */
namespace Selsaza.CollegeManagement.BusinessObjects
{
    public class CourseSubject
    {
        public Course Course { get; set; }
        public Subject Subject { get; set; }
    }
}
