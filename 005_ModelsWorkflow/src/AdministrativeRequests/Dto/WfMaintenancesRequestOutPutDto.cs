namespace Models.Workflow.AdministrativeRequests.Dto
{
    /// <summary>
    /// The details of a maintenance request.
    /// </summary>
    public class WfMaintenancesRequestOutPutDto
    {
        public WfMasterRequestDto WFMasterRequestsCodeNavigation { get; set; }
    }
}
