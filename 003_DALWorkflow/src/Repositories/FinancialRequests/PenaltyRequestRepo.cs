using DAL.Workflow.ApplicationContext;
using DAL.Workflow.IRepositories.FinancialRequests;

namespace DAL.Workflow.Repositories.FinancialRequests
{
    public class PenaltyRequestRepo : IPenaltyRequestRepo
    {
        private readonly WorkflowContext _context;

        public PenaltyRequestRepo(WorkflowContext context)
        {
            _context = context;
        }
    }
}
