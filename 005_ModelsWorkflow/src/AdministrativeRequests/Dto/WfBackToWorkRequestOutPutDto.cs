namespace Models.Workflow.AdministrativeRequests.Dto
{
    /// <summary>
    /// The details of a back-to-work request.
    /// </summary>
    public class WfBackToWorkRequestOutPutDto
    {
        public WfMasterRequestDto MasterRequestCodeNavigation { get; set; }
    }
}
