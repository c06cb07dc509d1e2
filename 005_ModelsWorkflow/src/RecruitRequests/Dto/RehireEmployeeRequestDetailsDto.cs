namespace Models.Workflow.RecruitRequests.Dto
{
    /// <summary>
    /// A rehire request with its signatures and the employee it rehires.
    /// </summary>
    public class RehireEmployeeRequestDetailsDto
    {
        public WfMasterRequestDto Request { get; set; }
        public EmployeeRehireRequestDto Employee { get; set; }
    }
}
