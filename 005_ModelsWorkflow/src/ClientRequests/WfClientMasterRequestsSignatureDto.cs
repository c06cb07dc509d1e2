namespace Models.Workflow.ClientRequests
{
    public class WfClientMasterRequestsSignatureDto
    {
    }
}
