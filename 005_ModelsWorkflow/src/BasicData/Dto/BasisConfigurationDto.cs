/*
 * Band record with names, optional minimum and maximum salary and an active flag; the bounds are
 * not checked against each other.
 */
namespace Models.Workflow.BasicData.Dto
{
    public class BasisConfigurationDto
    {
        public int BandCode { get; set; }
        public string Name { get; set; }
        public string Arabic_Name { get; set; }
        public double? MinSalary { get; set; }
        public double? MaxSalary { get; set; }
        public bool IsActive { get; set; }
    }
}
