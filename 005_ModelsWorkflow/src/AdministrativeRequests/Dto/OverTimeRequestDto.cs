/*
 * Carries an overtime request as the workflow reads it: the date range, optional clock times,
 * minute and hour counts, cost, type and effect codes, approval bytes, and the track it follows,
 * with that track also available as a nested WfTrackDto.
 */
using System;

namespace Models.Workflow.AdministrativeRequests.Dto
{
    public class OverTimeRequestDto
    {
        /// <summary>
        /// Nullable, so an instance can exist before it has an id.
        /// </summary>
        public int? OverTimeRequestId { get; set; }
        public int EmployeeId { get; set; }
        public DateTime RequestDate { get; set; }
        public DateTime? RequestDateTo { get; set; }
        /// <summary>
        /// Both times are nullable, so a request may give a date range with no clock times.
        /// </summary>
        public TimeSpan? TimeFrom { get; set; }
        public TimeSpan? TimeTo { get; set; }
        /// <summary>
        /// MinutesCount, HoursCount and MinutesCountAfterFactor are stored separately; nothing here
        /// derives one from another.
        /// </summary>
        public int? MinutesCount { get; set; }
        public decimal? HoursCount { get; set; }
        public decimal? MinutesCountAfterFactor { get; set; }
        public decimal? Cost { get; set; }
        public string RequestReason { get; set; }
        public int? OvertimeTypeCode { get; set; }
        public int? OvertimeEffectCode { get; set; }
        public byte MainType { get; set; }
        public int TrackCode { get; set; }
        /// <summary>
        /// Optional second track next to the required TrackCode.
        /// </summary>
        public int? FinalApprovalTrackCode { get; set; }
        public byte DepartmentApproval { get; set; }
        /// <summary>
        /// Nullable, unlike the department and final approval bytes, which always hold a value (0
        /// by default).
        /// </summary>
        public byte? HRApproval { get; set; }
        public byte FinalApproval { get; set; }
        public int RecordAddBy { get; set; }
        public DateTime RecordAddDate { get; set; }
        public WfTrackDto TrackCodeNavigation { get; set; }
    }
}
