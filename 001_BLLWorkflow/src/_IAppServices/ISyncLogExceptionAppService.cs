/*
 * Declares one asynchronous, paged search over sync log exceptions. Unlike most contracts here, it
 * does not extend ILogData.
 */
using DAL.Workflow.Models;
using DALTATO.ExtensionMethods.Paging;
using System.Threading.Tasks;

namespace BLL.Workflow._IAppServices
{
    public interface ISyncLogExceptionAppService
    {
        Task<PagingResult<SyncLogExceptionModel>> GetPaginatedSyncLogException(SyncLogExceptionSearchModel search);
    }
}
