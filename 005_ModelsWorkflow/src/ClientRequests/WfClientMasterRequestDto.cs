namespace Models.Workflow.ClientRequests
{
    public class WfClientMasterRequestDto
    {
    }
}
