namespace Models.Workflow.General
{
    public class VacationPlanDto
    {
    }
}
