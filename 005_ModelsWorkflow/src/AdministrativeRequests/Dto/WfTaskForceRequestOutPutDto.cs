namespace Models.Workflow.AdministrativeRequests.Dto
{
    /// <summary>
    /// The details of a task force request.
    /// </summary>
    public class WfTaskForceRequestOutPutDto
    {
        public WfMasterRequestDto MasterRequestCodeNavigation { get; set; }
    }
}
