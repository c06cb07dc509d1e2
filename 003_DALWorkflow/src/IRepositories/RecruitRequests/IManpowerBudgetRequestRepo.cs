namespace DAL.Workflow.IRepositories.RecruitRequests
{
    public interface IManpowerBudgetRequestRepo
    {
    }
}
