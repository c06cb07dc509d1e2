namespace Models.Workflow.AttendanceRequests.Dto
{
    /// <summary>
    /// A change day off request as the signature services read it.
    /// </summary>
    public class ChangeDayoffRequestDto
    {
        public long? ChangeDayoffRequestId { get; set; }
        public int EmployeeId { get; set; }
        public int DepartmentApproval { get; set; }
        public int TrackCode { get; set; }
        public int RecordAddBy { get; set; }
        public WfTrackDto WF_Track { get; set; }
        public EmployeeDto Employees { get; set; }
    }
}
