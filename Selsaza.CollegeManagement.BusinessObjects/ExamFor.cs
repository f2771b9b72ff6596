/*
 * Links an Exam to a Section; both are public fields rather than properties, so code that reflects
 * over properties will not see them.
 */
namespace Selsaza.CollegeManagement.BusinessObjects
{
    public class ExamFor
    {
        public Exam Exam;
        public Section Section;
    }
}
