/*
 * Holds the injected WorkflowContext for onboarding checklist types and defines no queries or
 * changes of its own.
 */
using DAL.Workflow.ApplicationContext;
using DAL.Workflow.IRepositories.RecruitRequests;

namespace DAL.Workflow.Repositories.RecruitRequests
{
    public class OnboardingChecklistTypeRepo : IOnboardingChecklistTypeRepo
    {
        private readonly WorkflowContext _context;

        public OnboardingChecklistTypeRepo(WorkflowContext context)
        {
            _context = context;
        }
    }
}
