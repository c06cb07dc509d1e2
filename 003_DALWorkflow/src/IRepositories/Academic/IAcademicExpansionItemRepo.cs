/*
 * Declares an empty generic repository interface with a single type parameter.
 */
namespace DAL.Workflow.IRepositories.Academic
{
    public interface IAcademicExpansionItemRepo<TAcademicExpansionItem>
    {
    }
}
