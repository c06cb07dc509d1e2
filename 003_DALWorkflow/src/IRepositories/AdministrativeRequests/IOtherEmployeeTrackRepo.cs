namespace DAL.Workflow.IRepositories.AdministrativeRequests
{
    public interface IOtherEmployeeTrackRepo<TWfOtherEmployeeTrack>
    {
    }
}
