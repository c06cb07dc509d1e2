/*
 * Serves sync exception log entries as an awaited, paged result of SyncLogExceptionModel built
 * from a search model.
 */
using DAL.Workflow.Models;
using DALTATO.ArchitectureBase.Entities;
using DALTATO.ArchitectureBase.IRepositories;
using DALTATO.ExtensionMethods.Paging;
using System.Threading.Tasks;
using entities = DAL.Workflow.Entities;

namespace DAL.Workflow.IRepositories
{
    public interface ISyncLogExceptionRepo
    {
        Task<PagingResult<SyncLogExceptionModel>> GetPaginatedSyncLogException(SyncLogExceptionSearchModel search);
    }
}
