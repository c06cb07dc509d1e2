/*
 * Declares onboarding checklist operations for new hires. These are async lookup by id or by
 * new-hire request code, an async save whose id defaults to 0, a paged search that also takes the
 * acting user, and async removal.
 */
using Models.Workflow.BasicData.Dto;
using SharedKernel.Global.Dto;
using DALTATO.ExtensionMethods.Paging;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace BLL.Workflow._IAppServices
{
    public interface INewHireOnboardingChecklistService : ILogData
    {
        Task<NewHireOnboardingChecksDto> GetById(int id);

        Task<List<NewHireOnboardingChecksDto>> GetChecklistByNewHireRequestCode(int newHireRequestCode);

        Task<int> Save(NewHireOnboardingChecklistDto model, int id = 0);

        PagingResult<NewHireOnboardingChecklistGridDto> GetAllSearch(QuickSearchDto search, int actionBy);

        Task<int> Remove(int id);
    }
}
