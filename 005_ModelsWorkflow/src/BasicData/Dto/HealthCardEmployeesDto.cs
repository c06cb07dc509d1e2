namespace Models.Workflow.BasicData.Dto
{
    public class HealthCardEmployeesDto
    {
    }
}
