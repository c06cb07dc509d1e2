/*
 * Repository for NewHireOnboardingChecklist rows keyed by int; all its behaviour comes from
 * GenericRepository, which receives the injected WorkflowContext.
 */
using DAL.Workflow.ApplicationContext;
using DAL.Workflow.Entities.RecruitRequests;
using DAL.Workflow.IRepositories.RecruitRequests;

namespace DAL.Workflow.Repositories.RecruitRequests
{
    public class NewHireOnboardingChecklistRepo : GenericRepository<NewHireOnboardingChecklist, int>, INewHireOnboardingChecklistRepo
    {
        public NewHireOnboardingChecklistRepo(WorkflowContext context) : base(context)
        {
        }
    }
}
