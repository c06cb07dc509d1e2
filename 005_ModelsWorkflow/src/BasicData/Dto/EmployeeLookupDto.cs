/*
 * Minimal employee lookup entry: a numeric code with English and Arabic names.
 */
namespace Models.Workflow.BasicData.Dto
{
    public class EmployeeLookupDto
    {
        public int EmployeeCode { get; set; }
        public string Name { get; set; }
        public string ArabicName { get; set; }
    }
}
