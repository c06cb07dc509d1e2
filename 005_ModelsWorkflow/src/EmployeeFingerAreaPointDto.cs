namespace Models.Workflow
{
    public class EmployeeFingerAreaPointDto
    {
    }
}
