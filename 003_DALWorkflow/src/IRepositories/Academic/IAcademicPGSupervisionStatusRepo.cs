/*
 * Empty generic repository interface; nothing here uses its type parameter.
 */
namespace DAL.Workflow.IRepositories.Academic
{
    public interface IAcademicPGSupervisionStatusRepo<TAcademicPGSupervisionStatus>
    {
    }
}
