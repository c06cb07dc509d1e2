using DAL.Workflow.ApplicationContext;
using DAL.Workflow.IRepositories.RecruitRequests;

namespace DAL.Workflow.Repositories.RecruitRequests
{
    public class ManpowerBudgetRequestRepo : IManpowerBudgetRequestRepo
    {
        private readonly WorkflowContext _context;

        public ManpowerBudgetRequestRepo(WorkflowContext context)
        {
            _context = context;
        }
    }
}
