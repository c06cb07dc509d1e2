/*
 * Only keeps the WorkflowContext passed to its constructor; nothing here queries or saves through
 * it.
 */
using DAL.Workflow.ApplicationContext;
using DAL.Workflow.IRepositories.FinancialRequests;

namespace DAL.Workflow.Repositories.FinancialRequests
{
    public class BonusesRequestRepo : IBonusesRequestRepo
    {
        private readonly WorkflowContext _context;

        public BonusesRequestRepo(WorkflowContext context)
        {
            _context = context;
        }
    }
}
