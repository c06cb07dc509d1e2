/*
 * Generic repository interface with an empty body and no declared members.
 */
namespace DAL.Workflow.IRepositories.Academic
{
    public interface IAcademicOnCampusLocationRepo<TAcademicOnCampusLocation>
    {
    }
}
