namespace Models.Workflow
{
    public class EmployeeFingerAreaDto
    {
    }
}
