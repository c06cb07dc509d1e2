namespace Models.Workflow.AttendanceRequests.Dto
{
    /// <summary>
    /// The details of a closed-area computers request.
    /// </summary>
    public class FingerAreaEmployeeRequestOutPutDto
    {
        public WfMasterRequestDto MasterRequestCodeNavigation { get; set; }
        public int FingerAreaCode { get; set; }
        public bool AddEmployeeToFingerArea { get; set; }
    }
}
