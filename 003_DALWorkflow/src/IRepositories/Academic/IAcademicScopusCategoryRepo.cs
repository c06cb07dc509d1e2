/*
 * Declares a generic repository interface with no members and an unused type parameter.
 */
namespace DAL.Workflow.IRepositories.Academic
{
    public interface IAcademicScopusCategoryRepo<TAcademicScopusCategory>
    {
    }
}
