/*
 * Holds the WorkflowContext received at construction and nothing more; no member reads or writes
 * data with it.
 */
using DAL.Workflow.ApplicationContext;
using DAL.Workflow.IRepositories.FinancialRequests;

namespace DAL.Workflow.Repositories.FinancialRequests
{
    public class FinancialPaymentHrRequestRepo : IFinancialPaymentHrRequestRepo
    {
        private readonly WorkflowContext _context;

        public FinancialPaymentHrRequestRepo(WorkflowContext context)
        {
            _context = context;
        }
    }
}
