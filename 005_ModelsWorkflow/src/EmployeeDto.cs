namespace Models.Workflow
{
    public class EmployeeDto
    {
    }
}
