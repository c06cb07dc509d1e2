/*
 * Holds the shared workflow context for financial payment types and exposes no operations, so
 * nothing is read or written.
 */
using DAL.Workflow.ApplicationContext;
using DAL.Workflow.IRepositories.BasicData;

namespace DAL.Workflow.Repositories.BasicData
{
    public class FinancialPaymentTypeRepo : IFinancialPaymentTypeRepo
    {
        private readonly WorkflowContext _context;

        public FinancialPaymentTypeRepo(WorkflowContext context)
        {
            _context = context;
        }
    }
}
