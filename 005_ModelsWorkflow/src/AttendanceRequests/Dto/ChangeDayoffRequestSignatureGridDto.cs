/*
 * Holds one list row of change day off requests for a signer: request and signature ids, employee,
 * approval values and names, dates, notes, the signer's own approval and comment, step and flags.
 */
using System;

namespace Models.Workflow.AttendanceRequests.Dto
{
    /// <summary>
    /// A row of the signer's list of change day off requests.
    /// </summary>
    public class ChangeDayoffRequestSignatureGridDto
    {
        public long ChangeDayoffRequestId { get; set; }
        public long ChangeDayoffRequestSignatureId { get; set; }
        public int EmployeeId { get; set; }
        public string EmployeeName { get; set; }
        /// <summary>
        /// An int here, while most request DTOs type DepartmentApproval as a byte.
        /// </summary>
        public int DepartmentApproval { get; set; }
        public string DepartmentApprovalName { get; set; }
        public DateTime RecordAddDate { get; set; }
        public DateTime RequestDate { get; set; }
        public string Notes { get; set; }
        public bool HaveAnyApproval { get; set; }
        /// <summary>
        /// The signer's own approval, kept apart from DepartmentApproval.
        /// </summary>
        public int SignatureApprove { get; set; }
        public string Comment { get; set; }
        public int StepNumber { get; set; }
        /// <summary>
        /// Plain bools default to false when the list builder leaves them unset.
        /// </summary>
        public bool IsInverse { get; set; }
        public byte MainType { get; set; }
    }
}
