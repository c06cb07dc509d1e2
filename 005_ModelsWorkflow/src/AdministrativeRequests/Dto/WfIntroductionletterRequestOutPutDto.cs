namespace Models.Workflow.AdministrativeRequests.Dto
{
    /// <summary>
    /// The details of an introduction letter request.
    /// </summary>
    public class WfIntroductionletterRequestOutPutDto
    {
        public WfMasterRequestDto MasterRequestCodeNavigation { get; set; }
    }
}
