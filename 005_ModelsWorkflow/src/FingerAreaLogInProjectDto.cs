namespace Models.Workflow
{
    public class FingerAreaLogInProjectDto
    {
    }
}
