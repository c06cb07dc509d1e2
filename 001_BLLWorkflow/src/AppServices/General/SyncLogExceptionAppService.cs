using BLL.Workflow._IAppServices;
using DAL.Workflow;
using DAL.Workflow.Models;
using DALTATO.ExtensionMethods.Paging;
using System.Threading.Tasks;

namespace BLL.Workflow.AppServices.General
{
    /// <summary>
    /// Screen 15614: the log of the errors met while synchronising requests with the payroll.
    /// </summary>
    public class SyncLogExceptionAppService : ISyncLogExceptionAppService
    {
        private readonly IUnitOfWork _unitOfWork;

        public SyncLogExceptionAppService(IUnitOfWork unitOfWork)
        {
            _unitOfWork = unitOfWork;
        }

        public Task<PagingResult<SyncLogExceptionModel>> GetPaginatedSyncLogException(SyncLogExceptionSearchModel search)
        {
            return _unitOfWork.SyncLogExceptionRepo.GetPaginatedSyncLogException(search);
        }
    }
}
