/*
 * Plain data holder for one signature step on a fingerprint request. It pairs the signer's user
 * and status objects with flat display text such as names, position and image path. It has no
 * behaviour, so keeping the nested objects and the flat fields consistent is up to whoever fills
 * it.
 */
using System;

namespace Models.Workflow.AttendanceRequests.Dto
{
    /// <summary>
    /// One signature of a fingerprint request.
    /// </summary>
    public class FingerPrintRequestSignatureDto
    {
        public SecurityUserDto UserCodeNavigation { get; set; }
        public WfRequestStatusDto WfRequestStatus { get; set; }
        public string UserName { get; set; }
        public int RequestStatusId { get; set; }
        public string PositionName { get; set; }
        public string ImagePath { get; set; }
        public string EmployeeName { get; set; }
        public string ApprovalName { get; set; }
        public int StepNumber { get; set; }
        public long FingerPrintRequestSignatureId { get; set; }
        public long FingerPrintRequestId { get; set; }
        public int UserId { get; set; }
        public byte Turn { get; set; }
        public byte Approved { get; set; }
        /// <summary>
        /// Nullable, so a row can carry no signature date; the time and the Hijri date are separate
        /// strings, not parts of this value.
        /// </summary>
        public DateTime? SignatureDate { get; set; }
        public string SignatureTime { get; set; }
        public string SignatureDateHijri { get; set; }
        public string SignatureComment { get; set; }
    }
}
