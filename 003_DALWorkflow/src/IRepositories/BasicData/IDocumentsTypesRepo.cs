/*
 * Gives DocumentsType entities the generic int-keyed repository operations unchanged.
 */
using DAL.Workflow.Entities.BasicData;

namespace DAL.Workflow.IRepositories.BasicData
{
    public interface IDocumentsTypesRepo : IGenericRepository<DocumentsType, int>
    {
    }
}
