namespace Models.Workflow.BasicData.Dto
{
    /// <summary>
    /// A health certificate request to store: the master request with its
    /// HealthCertificateRequestNavigations.
    /// </summary>
    public class WfHealthCertificateRequestSaveDto : WfMasterRequestDto
    {
    }
}
