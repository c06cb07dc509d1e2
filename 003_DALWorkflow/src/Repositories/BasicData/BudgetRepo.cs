/*
 * Holds the shared workflow context for budgets but exposes no operations, so it neither reads nor
 * writes data.
 */
using DAL.Workflow.ApplicationContext;
using DAL.Workflow.IRepositories.BasicData;

namespace DAL.Workflow.Repositories.BasicData
{
    public class BudgetRepo : IBudgetRepo
    {
        private readonly WorkflowContext _context;

        public BudgetRepo(WorkflowContext context)
        {
            _context = context;
        }
    }
}
