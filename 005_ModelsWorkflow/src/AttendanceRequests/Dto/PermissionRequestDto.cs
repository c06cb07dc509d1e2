using System;

namespace Models.Workflow.AttendanceRequests.Dto
{
    /// <summary>
    /// A permission or mission request as the signature services read it.
    /// </summary>
    public class PermissionRequestDto
    {
        public long? PermissionRequestId { get; set; }
        public int EmployeeId { get; set; }
        public byte MainType { get; set; }
        public int TimePermissionCode { get; set; }
        public DateTime PermissionsDate { get; set; }
        public TimeSpan TimeFrom { get; set; }
        public TimeSpan TimeTo { get; set; }
        public int TotalMinutes { get; set; }
        public int TrackCode { get; set; }
        public int DepartmentApproval { get; set; }
        public byte HRApproval { get; set; }
        public int AddBy { get; set; }
        public DateTime AddDate { get; set; }
        public WfTrackDto TrackCodeNavigation { get; set; }
        public EmployeeDto EmployeeCodeNavigation { get; set; }

        /// <summary>
        /// TimeFrom as hours and minutes, e.g. 08:30.
        /// </summary>
        public string TimeFromFormatted => TimeFrom.ToString(@"hh\:mm");

        /// <summary>
        /// TimeTo as hours and minutes, e.g. 10:00.
        /// </summary>
        public string TimeToFormatted => TimeTo.ToString(@"hh\:mm");
    }
}
