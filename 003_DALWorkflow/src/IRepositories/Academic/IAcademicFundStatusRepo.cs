/*
 * Empty generic repository interface; no member uses the type parameter.
 */
namespace DAL.Workflow.IRepositories.Academic
{
    public interface IAcademicFundStatusRepo<TAcademicFundStatus>
    {
    }
}
