namespace Models.Workflow.RecruitRequests.Dto
{
    /// <summary>
    /// The details of an employee housing request.
    /// </summary>
    public class WfHousingEmployeeRequestOutPutDto
    {
        public WfMasterRequestDto MasterRequestsCodeNavigation { get; set; }
    }
}
