/*
 * Carries a fingerprint request with its date, time and optional out time, area codes, track and
 * department approval. A computed property renders the request time as text.
 */
using System;

namespace Models.Workflow.AttendanceRequests.Dto
{
    /// <summary>
    /// A fingerprint request as the signature services read it.
    /// </summary>
    public class FingerPrintRequestDto
    {
        /// <summary>
        /// Nullable, so an instance can exist before it has an id.
        /// </summary>
        public long? FingerPrintRequestId { get; set; }
        public int EmployeeId { get; set; }
        public byte MainType { get; set; }
        public int FingerPrintTypeCode { get; set; }
        public DateTime RequestDate { get; set; }
        public TimeSpan RequestTime { get; set; }
        public TimeSpan? OutFingerPrintTime { get; set; }
        /// <summary>
        /// The three area codes are nullable, so a request may name none of them.
        /// </summary>
        public int? FingerAreaCode { get; set; }
        public int? FingerAreaProjectsCode { get; set; }
        public int? FingerAreaCheckPointLogCode { get; set; }
        public int TrackCode { get; set; }
        public int DepartmentApproval { get; set; }
        public int RecordAddBy { get; set; }
        public WfTrackDto TrackCodeNavigation { get; set; }

        /// <summary>
        /// RequestTime as hours and minutes, e.g. 08:30.
        /// </summary>
        public string RequestTimeFormatted => RequestTime.ToString(@"hh\:mm");
    }
}
