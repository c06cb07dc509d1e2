/*
 * One flat row of a signer's fingerprint request list, combining the request's own fields with the
 * current signer's step, approval value and comment; it only carries data.
 */
using System;

namespace Models.Workflow.AttendanceRequests.Dto
{
    /// <summary>
    /// A row of the signer's list of fingerprint requests.
    /// </summary>
    public class FingerPrintRequestSignatureGridDto
    {
        public long FingerPrintRequestId { get; set; }
        public long FingerPrintRequestSignatureId { get; set; }
        public byte MainType { get; set; }
        public int EmployeeId { get; set; }
        public string EmployeeName { get; set; }
        public DateTime RequestDate { get; set; }
        /// <summary>
        /// Time of day kept apart from RequestDate as a TimeSpan, so 09:30 is held as 9 hours 30
        /// minutes and the full moment is RequestDate.Date plus this value.
        /// </summary>
        public TimeSpan RequestTime { get; set; }
        public string FingerPrintTypeName { get; set; }
        public string RequestStatusName { get; set; }
        public int DepartmentApproval { get; set; }
        public string DepartmentApprovalName { get; set; }
        /// <summary>
        /// Nullable byte, so a row may have no direction value at all.
        /// </summary>
        public byte? Direction { get; set; }
        public int Approved { get; set; }
        public DateTime RecordAddDate { get; set; }
        public string Notes { get; set; }
        public bool HaveAnyApproval { get; set; }
        public int SignatureApprove { get; set; }
        public string SignatureComment { get; set; }
        public int StepNumber { get; set; }
    }
}
