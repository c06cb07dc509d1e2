/*
 * Declares reading vacation plans through a search model and editing a whole list in one call.
 */
using Models.Workflow.General;
using System.Collections.Generic;

namespace BLL.Workflow._IAppServices
{
    public interface IVacationPlanAppService : ILogData
    {
        List<VacationPlanDto> GetVacationPlan(VacationPlanSearch search);
        void Edit(List<VacationPlanDto> model);
    }
}
