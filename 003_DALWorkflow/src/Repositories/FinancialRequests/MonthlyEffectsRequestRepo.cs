using DAL.Workflow.ApplicationContext;
using DAL.Workflow.IRepositories.FinancialRequests;

namespace DAL.Workflow.Repositories.FinancialRequests
{
    public class MonthlyEffectsRequestRepo : IMonthlyEffectsRequestRepo
    {
        private readonly WorkflowContext _context;

        public MonthlyEffectsRequestRepo(WorkflowContext context)
        {
            _context = context;
        }
    }
}
