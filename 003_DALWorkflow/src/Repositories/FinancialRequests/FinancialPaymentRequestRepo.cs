/*
 * Stores the WorkflowContext given to its constructor; no member here uses it to read or write
 * data.
 */
using DAL.Workflow.ApplicationContext;
using DAL.Workflow.IRepositories.FinancialRequests;

namespace DAL.Workflow.Repositories.FinancialRequests
{
    public class FinancialPaymentRequestRepo : IFinancialPaymentRequestRepo
    {
        private readonly WorkflowContext _context;

        public FinancialPaymentRequestRepo(WorkflowContext context)
        {
            _context = context;
        }
    }
}
