/*
 * Lightweight band view holding a code, a name and optional minimum and maximum salary values.
 */
namespace Models.Workflow.BasicData.Dto
{
    public class BasisDto
    {
        public int BandCode { get; set; }
        public string BandName { get; set; }
        public double? MinSalary { get; set; }
        public double? MaxSalary { get; set; }
    }
}
