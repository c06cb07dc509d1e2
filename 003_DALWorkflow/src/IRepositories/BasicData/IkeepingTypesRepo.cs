/*
 * Gives KeepingType entities the generic int-keyed repository with no additions.
 */
using DAL.Workflow.Entities.BasicData;

namespace DAL.Workflow.IRepositories.BasicData
{
    public interface IkeepingTypesRepo : IGenericRepository<KeepingType, int>
    {
    }
}
