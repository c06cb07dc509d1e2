/*
 * Carries the master request code, optional employee and request date, approval byte, cancel flag,
 * optional foreigner user code, and the job offer, recruit job and section codes for each row.
 */
namespace Models.Workflow.RecruitRequests.Dto
{
    /// <summary>
    /// A row of the job offer request list.
    /// </summary>
    public class JobOfferRequestOutPutGridDto
    {
        public int MasterRequestCode { get; set; }
        public int? EmployeeCode { get; set; }
        public System.DateTime? RequestDate { get; set; }
        public byte DepartmentApproval { get; set; }
        public bool Canceled { get; set; }
        public int? ForeignerUserCode { get; set; }
        public int JobOfferCode { get; set; }
        public int RecruitJobCode { get; set; }
        public string SectionCode { get; set; }
    }
}
