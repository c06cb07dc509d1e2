namespace DAL.Workflow.IRepositories.AdministrativeRequests
{
    public interface IFollowRequestRepo
    {
    }
}
