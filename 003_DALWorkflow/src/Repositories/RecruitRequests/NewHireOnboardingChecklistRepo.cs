using DAL.Workflow.ApplicationContext;
using DAL.Workflow.IRepositories.RecruitRequests;

namespace DAL.Workflow.Repositories.RecruitRequests
{
    public class NewHireOnboardingChecklistRepo : INewHireOnboardingChecklistRepo
    {
        private readonly WorkflowContext _context;

        public NewHireOnboardingChecklistRepo(WorkflowContext context)
        {
            _context = context;
        }
    }
}
