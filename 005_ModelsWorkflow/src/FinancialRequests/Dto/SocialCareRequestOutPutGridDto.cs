using System;

namespace Models.Workflow.FinancialRequests.Dto
{
    /// <summary>
    /// One row of the social care requests grid.
    /// </summary>
    public class SocialCareRequestOutPutGridDto
    {
        public int MasterRequestCode { get; set; }
        public int? EmployeeCode { get; set; }
        public DateTime? RequestDate { get; set; }
        public DateTime CreationDate { get; set; }
        public byte DepartmentApproval { get; set; }
        public byte MainType { get; set; }
        public string Notes { get; set; }
    }
}
