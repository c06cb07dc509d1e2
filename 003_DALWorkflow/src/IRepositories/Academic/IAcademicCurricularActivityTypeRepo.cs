/*
 * Generic repository interface with no members; its type parameter stays unused.
 */
namespace DAL.Workflow.IRepositories.Academic
{
    public interface IAcademicCurricularActivityTypeRepo<TAcademicCurricularActivityType>
    {
    }
}
