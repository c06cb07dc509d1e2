/*
 * Declares a non-generic repository interface with an empty body.
 */
namespace DAL.Workflow.IRepositories.Academic
{
    public interface IAcademicPublicationRepo
    {
    }
}
