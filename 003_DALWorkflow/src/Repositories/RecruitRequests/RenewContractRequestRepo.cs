using DAL.Workflow.ApplicationContext;
using DAL.Workflow.IRepositories.RecruitRequests;

namespace DAL.Workflow.Repositories.RecruitRequests
{
    public class RenewContractRequestRepo : IRenewContractRequestRepo
    {
        private readonly WorkflowContext _context;

        public RenewContractRequestRepo(WorkflowContext context)
        {
            _context = context;
        }
    }
}
