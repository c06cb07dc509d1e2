namespace Models.Workflow
{
    public class EmployeeSearchDto
    {
    }
}
