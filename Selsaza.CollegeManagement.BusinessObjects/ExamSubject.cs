/*
 * Links an Exam to a Subject under its own Id.
 */
namespace Selsaza.CollegeManagement.BusinessObjects
{
    public class ExamSubject
    {
        public int Id { get; set; }
        public Exam Exam { get; set; }
        public Subject Subject { get; set; }
    }
}
