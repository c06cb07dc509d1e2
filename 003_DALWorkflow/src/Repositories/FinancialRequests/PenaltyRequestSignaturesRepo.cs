using DAL.Workflow.ApplicationContext;
using DAL.Workflow.IRepositories.FinancialRequests;

namespace DAL.Workflow.Repositories.FinancialRequests
{
    public class PenaltyRequestSignaturesRepo : IPenaltyRequestSignaturesRepo
    {
        private readonly WorkflowContext _context;

        public PenaltyRequestSignaturesRepo(WorkflowContext context)
        {
            _context = context;
        }
    }
}
