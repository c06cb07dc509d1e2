/*
 * Declares circular and decision type maintenance: read by id, full list, quick search returning a
 * plain list rather than a paged result, save with an optional id, and remove. Only logging is
 * inherited.
 */
using Models.Workflow.General;
using SharedKernel.Global.Dto;
using DALTATO.ExtensionMethods.Paging;
using System.Collections.Generic;

namespace BLL.Workflow._IAppServices.General
{
    public interface ICircularsDecisionTypeAppService : ILogData
    {
        CircularsDecisionTypeDto GetById(int id);
        IList<CircularsDecisionTypeDto> GetAll();
        List<CircularsDecisionTypeDto> GetAllSearch(QuickSearchDto search);
        int Save(CircularsDecisionTypeDto model, int id = 0);
        int Remove(int id);
    }
}
