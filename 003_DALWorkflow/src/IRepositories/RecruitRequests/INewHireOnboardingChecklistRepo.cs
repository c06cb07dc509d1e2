/*
 * Gives NewHireOnboardingChecklist entities the generic int-keyed repository operations unchanged.
 */
using DAL.Workflow.Entities.RecruitRequests;

namespace DAL.Workflow.IRepositories.RecruitRequests
{
    public interface INewHireOnboardingChecklistRepo : IGenericRepository<NewHireOnboardingChecklist, int>
    {
    }
}
