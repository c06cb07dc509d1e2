/*
 * Empty generic repository interface with one unused type parameter.
 */
namespace DAL.Workflow.IRepositories.Academic
{
    public interface IAcademicLogisticRepo<TAcademicLogistic>
    {
    }
}
