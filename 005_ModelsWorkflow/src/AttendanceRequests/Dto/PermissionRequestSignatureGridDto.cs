/*
 * One flat row of a signer's permission request list, holding the request's employee, type,
 * status, time window and approval names together with the current signer's step, approval value
 * and comment.
 */
using System;

namespace Models.Workflow.AttendanceRequests.Dto
{
    /// <summary>
    /// A row of the signer's list of permission requests.
    /// </summary>
    public class PermissionRequestSignatureGridDto
    {
        public long PermissionRequestId { get; set; }
        public long PermissionRequestSignatureId { get; set; }
        public int EmployeeId { get; set; }
        public string EmployeeName { get; set; }
        public string SectionCode { get; set; }
        public int TimePermissionCode { get; set; }
        public string PermissionType { get; set; }
        public string PermissionStatus { get; set; }
        public TimeSpan TimeFrom { get; set; }
        public TimeSpan TimeTo { get; set; }
        /// <summary>
        /// Stored, not computed: nothing here ties it to TimeFrom and TimeTo, so for a window from
        /// 08:00 to 09:30 whoever fills the row must set 90 itself.
        /// </summary>
        public int TotalMinutes { get; set; }
        public int DepartmentApproval { get; set; }
        public string DepartmentApprovalName { get; set; }
        public int HRApproval { get; set; }
        public string HRApprovalName { get; set; }
        public DateTime AddDate { get; set; }
        public DateTime PermissionsDate { get; set; }
        public string Reason { get; set; }
        public bool HaveAnyApproval { get; set; }
        public int SignatureApprove { get; set; }
        public string SignatureComment { get; set; }
        public byte MainType { get; set; }
        public int StepNumber { get; set; }
        /// <summary>
        /// Both nullable, so a row may carry no period or year.
        /// </summary>
        public int? Period { get; set; }
        public int? PYear { get; set; }
        public bool IsInverse { get; set; }
    }
}
