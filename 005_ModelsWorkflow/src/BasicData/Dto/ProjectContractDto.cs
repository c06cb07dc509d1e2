/*
 * Links a contract code to a FingerAreaProjectsCode and carries the project's display name.
 */
namespace Models.Workflow.BasicData.Dto
{
    public class ProjectContractDto
    {
        public int ProjectContractCode { get; set; }
        public int ContractCode { get; set; }
        public int FingerAreaProjectsCode { get; set; }
        public string ProjectName { get; set; }
    }
}
