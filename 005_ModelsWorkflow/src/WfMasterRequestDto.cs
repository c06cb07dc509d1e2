namespace Models.Workflow
{
    public class WfMasterRequestDto
    {
    }
}
