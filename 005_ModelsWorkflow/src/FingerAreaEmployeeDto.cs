namespace Models.Workflow
{
    public class FingerAreaEmployeeDto
    {
    }
}
