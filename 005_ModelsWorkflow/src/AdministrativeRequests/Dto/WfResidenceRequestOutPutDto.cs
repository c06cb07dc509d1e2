namespace Models.Workflow.AdministrativeRequests.Dto
{
    /// <summary>
    /// The details of a residence request.
    /// </summary>
    public class WfResidenceRequestOutPutDto
    {
        public WfMasterRequestDto MasterRequestCodeNavigation { get; set; }
    }
}
