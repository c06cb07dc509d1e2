/*
 * Declares an empty generic repository interface; its type parameter is unused.
 */
namespace DAL.Workflow.IRepositories.Academic
{
    public interface IAcademicNURoleRepo<TAcademicNURole>
    {
    }
}
