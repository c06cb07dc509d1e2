/*
 * Holds the workflow context given at construction for salary advance requests and exposes no
 * members beyond the constructor.
 */
using DAL.Workflow.ApplicationContext;
using DAL.Workflow.IRepositories.FinancialRequests;

namespace DAL.Workflow.Repositories.FinancialRequests
{
    public class SalaryAdvanceRequestRepo : ISalaryAdvanceRequestRepo
    {
        private readonly WorkflowContext _context;

        public SalaryAdvanceRequestRepo(WorkflowContext context)
        {
            _context = context;
        }
    }
}
