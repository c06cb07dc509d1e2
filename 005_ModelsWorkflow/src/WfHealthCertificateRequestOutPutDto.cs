namespace Models.Workflow
{
    /// <summary>
    /// The details of a health certificate request.
    /// </summary>
    public class WfHealthCertificateRequestOutPutDto
    {
        public WfMasterRequestDto MasterRequestCodeNavigation { get; set; }
    }
}
