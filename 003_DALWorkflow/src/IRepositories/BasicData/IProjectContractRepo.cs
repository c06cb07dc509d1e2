/*
 * Gives ProjectContract entities the generic int-keyed repository operations unchanged.
 */
using DAL.Workflow.Entities.BasicData;

namespace DAL.Workflow.IRepositories.BasicData
{
    public interface IProjectContractRepo : IGenericRepository<ProjectContract, int>
    {
    }
}
