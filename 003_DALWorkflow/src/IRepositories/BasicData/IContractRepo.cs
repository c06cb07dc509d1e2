/*
 * Gives Contract entities the generic repository operations keyed by int.
 */
using DAL.Workflow.Entities.BasicData;

namespace DAL.Workflow.IRepositories.BasicData
{
    public interface IContractRepo : IGenericRepository<Contract, int>
    {
    }
}
