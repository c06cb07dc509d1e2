/*
 * Empty generic repository interface; its type parameter appears in no member.
 */
namespace DAL.Workflow.IRepositories.Academic
{
    public interface IAcademicPublicationStatusRepo<TAcademicPublicationStatus>
    {
    }
}
