namespace Models.Workflow.AdministrativeRequests.Dto
{
    /// <summary>
    /// The details of a medical inquiry request.
    /// </summary>
    public class WfMedicalInquiryRequestOutPutDto
    {
        public WfMasterRequestDto MasterRequestCodeNavigation { get; set; }
    }
}
