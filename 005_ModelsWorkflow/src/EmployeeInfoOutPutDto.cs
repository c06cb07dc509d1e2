namespace Models.Workflow
{
    public class EmployeeInfoOutPutDto
    {
    }
}
