namespace Models.Workflow.AdministrativeRequests.Dto
{
    /// <summary>
    /// The details of an HR transfer request.
    /// </summary>
    public class WfTransferRequestOutPutDto
    {
        public WfMasterRequestDto MasterRequestCodeNavigation { get; set; }
    }
}
