/*
 * Holds the shared workflow context for cost centers and exposes no operations, so it neither
 * reads nor writes data.
 */
using DAL.Workflow.ApplicationContext;
using DAL.Workflow.IRepositories.BasicData;

namespace DAL.Workflow.Repositories.BasicData
{
    public class CostCenterRepo : ICostCenterRepo
    {
        private readonly WorkflowContext _context;

        public CostCenterRepo(WorkflowContext context)
        {
            _context = context;
        }
    }
}
