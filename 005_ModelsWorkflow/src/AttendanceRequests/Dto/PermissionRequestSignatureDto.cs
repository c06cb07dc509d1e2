/*
 * Data for one signature step on a permission request. It pairs the signer's user and status
 * objects with flat display text, the turn and approval bytes, and a signing time split into a
 * nullable date, a time string and a Hijri date string; it contains no logic.
 */
using System;

namespace Models.Workflow.AttendanceRequests.Dto
{
    /// <summary>
    /// One signature of a permission request; MissionPlaceCode lets an authorized signer change a mission's place.
    /// </summary>
    public class PermissionRequestSignatureDto
    {
        public SecurityUserDto UserCodeNavigation { get; set; }
        public WfRequestStatusDto WfRequestStatus { get; set; }
        public string UserName { get; set; }
        public int RequestStatusId { get; set; }
        public string PositionName { get; set; }
        public string ImagePath { get; set; }
        public string EmployeeName { get; set; }
        public string ApprovalName { get; set; }
        public long PermissionRequestSignatureId { get; set; }
        public long PermissionRequestId { get; set; }
        public int UserId { get; set; }
        public byte Turn { get; set; }
        public byte Approved { get; set; }
        public DateTime? SignatureDate { get; set; }
        public string SignatureTime { get; set; }
        public string SignatureDateHijri { get; set; }
        public string SignatureComment { get; set; }
        /// <summary>
        /// Nullable int, so null means no place is supplied with this signature.
        /// </summary>
        public int? MissionPlaceCode { get; set; }
    }
}
