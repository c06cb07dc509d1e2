/*
 * Gives the General Task entity the generic int-keyed repository operations unchanged.
 */
using DAL.Workflow.Entities.General;

namespace DAL.Workflow.IRepositories.General
{
    public interface ITaskRepo : IGenericRepository<Task, int>
    {
    }
}
