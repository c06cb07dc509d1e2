namespace Models.Workflow.General
{
    public class VacationPlanSearch
    {
    }
}
