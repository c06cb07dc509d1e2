namespace Models.Workflow.AdministrativeRequests.Dto
{
    /// <summary>
    /// The details of a print-business-card request.
    /// </summary>
    public class WfPrintBusinessCardRequestOutPutDto
    {
        public WfMasterRequestDto MasterRequestCodeNavigation { get; set; }
    }
}
