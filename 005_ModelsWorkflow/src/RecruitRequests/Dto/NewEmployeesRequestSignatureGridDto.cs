using System;

namespace Models.Workflow.RecruitRequests.Dto
{
    /// <summary>
    /// One row of a signer's new employees requests: the request and the signer's signature on it.
    /// </summary>
    public class NewEmployeesRequestSignatureGridDto
    {
        public long NewEmployeesRequestCode { get; set; }
        public long NewEmployeesRequestSignatureCode { get; set; }
        public int StepNumber { get; set; }
        public byte SignatureApprove { get; set; }
        public string SignatureComment { get; set; }
        public bool IsInverse { get; set; }
        public DateTime CreationDate { get; set; }
        public byte DepartmentApproval { get; set; }
        public string DepartmentApprovalName { get; set; }
    }
}
