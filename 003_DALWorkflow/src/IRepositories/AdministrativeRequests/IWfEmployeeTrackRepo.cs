namespace DAL.Workflow.IRepositories.AdministrativeRequests
{
    public interface IWfEmployeeTrackRepo<TWfEmployeeTrack>
    {
    }
}
