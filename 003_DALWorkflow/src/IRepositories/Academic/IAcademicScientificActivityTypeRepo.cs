/*
 * Empty generic repository interface; no member references its type parameter.
 */
namespace DAL.Workflow.IRepositories.Academic
{
    public interface IAcademicScientificActivityTypeRepo<TAcademicScientificActivityType>
    {
    }
}
