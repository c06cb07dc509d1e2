/*
 * Declares an empty generic repository interface whose type parameter no member uses.
 */
namespace DAL.Workflow.IRepositories.Academic
{
    public interface IAcademicOutcomeTypeRepo<TAcademicOutcomeType>
    {
    }
}
