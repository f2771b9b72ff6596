/*
 * Links a Section to a Class under its own Id.
 */
namespace Selsaza.CollegeManagement.BusinessObjects
{
    public class SectionClass
    {
        public int Id { get; set; }
        public Section Section { get; set; }
        public Class Class { get; set; }
    }
}
