/*
 * Gives FingerPrintType entities the generic int-keyed repository with no additions.
 */
using DAL.Workflow.Entities.BasicData;

namespace DAL.Workflow.IRepositories.BasicData
{
    public interface IFingerPrintTypeRepo : IGenericRepository<FingerPrintType, int>
    {
    }
}
