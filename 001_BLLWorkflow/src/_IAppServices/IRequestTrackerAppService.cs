/*
 * Declares a paged request tracker search per user, a batch update taking an update-list model,
 * and a lookup of follow statuses. It carries LogData and SendMailData properties.
 */
using Models.Workflow;
using Models.Workflow.BasicData.Dto;
using System.Collections.Generic;
using DALTATO.ExtensionMethods.Paging;

namespace BLL.Workflow._IAppServices
{
    public interface IRequestTrackerAppService : ILogData,ISendMailData
    {
     
        PagingResult<RequestTrackerOutPutGridDto> GetRequestTrackerByUser(RequestTrackerSearchDto searchDto); 
        void EditRequestTracker(RequestTrackerUpdateListDto model);
        List<LookupDto> GetFollowStatusRequestTracker();
    }
}
