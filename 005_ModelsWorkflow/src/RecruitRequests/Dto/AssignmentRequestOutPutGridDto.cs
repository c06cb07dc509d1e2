/*
 * Carries the master request code, optional employee and request date, approval byte, cancel flag,
 * contract code, and section and position codes shown in each row.
 */
namespace Models.Workflow.RecruitRequests.Dto
{
    /// <summary>
    /// A row of the assignment request search grid.
    /// </summary>
    public class AssignmentRequestOutPutGridDto
    {
        public int MasterRequestCode { get; set; }
        public int? EmployeeCode { get; set; }
        public System.DateTime? RequestDate { get; set; }
        public byte DepartmentApproval { get; set; }
        public bool Canceled { get; set; }
        public int ContractCode { get; set; }
        public string SectionCode { get; set; }
        public string PositionCode { get; set; }
    }
}
