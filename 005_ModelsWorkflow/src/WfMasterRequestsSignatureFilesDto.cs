namespace Models.Workflow
{
    public class WfMasterRequestsSignatureFilesDto
    {
    }
}
