/*
 * Carries the master request code, optional employee and request date, approval byte, cancel flag,
 * optional foreigner user code, new employees request code and recruit job position code for each
 * row.
 */
namespace Models.Workflow.RecruitRequests.Dto
{
    /// <summary>
    /// A row of the hire candidate request search grid.
    /// </summary>
    public class HireCandidateRequestOutPutGridDto
    {
        public int MasterRequestCode { get; set; }
        public int? EmployeeCode { get; set; }
        public System.DateTime? RequestDate { get; set; }
        public byte DepartmentApproval { get; set; }
        public bool Canceled { get; set; }
        public int? ForeignerUserCode { get; set; }
        public long NewEmployeesRequestCode { get; set; }
        public string RecruitJobPositionCode { get; set; }
    }
}
