/*
 * Describes a section and the department it belongs to. It has two Arabic name properties and an
 * empty constructor.
 */
namespace Models.Workflow
{
    public class SectionDto
    {
        public string SectionCode { get; set; }
        public string Name { get; set; }
        public string Arabic_Name { get; set; }
        public string ArabicName { get; set; }
        public string DepartmentCode { get; set; }
        public SectionDto()
        {
        }
    }
}
