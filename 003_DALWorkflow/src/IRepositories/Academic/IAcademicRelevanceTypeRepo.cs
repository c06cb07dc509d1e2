/*
 * Declares an empty generic repository interface with an unused type parameter.
 */
namespace DAL.Workflow.IRepositories.Academic
{
    public interface IAcademicRelevanceTypeRepo<TAcademicRelevanceType>
    {
    }
}
