namespace Models.Workflow.General
{
    public class EmployeeRuleFilterDto
    {
    }
}
