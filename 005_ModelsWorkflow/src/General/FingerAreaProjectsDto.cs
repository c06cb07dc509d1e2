/*
 * Describes a finger area project in brief: code, English and Arabic names, project and cost
 * center codes, and an active flag.
 */
namespace Models.Workflow.General
{
    public class FingerAreaProjectsDto
    {
        public int FingerAreaProjectsCode { get; set; }
        public string Name { get; set; }
        public string ArabicName { get; set; }
        public string ProjectCode { get; set; }
        public string CostCenterCode { get; set; }
        public bool IsActive { get; set; }
    }
}
