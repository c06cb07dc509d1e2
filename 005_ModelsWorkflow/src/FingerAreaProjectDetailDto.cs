namespace Models.Workflow
{
    public class FingerAreaProjectDetailDto
    {
    }
}
