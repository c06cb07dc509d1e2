/*
 * Keeps the WorkflowContext for the replacement employee repository interface and adds no members
 * of its own.
 */
using DAL.Workflow.ApplicationContext;
using DAL.Workflow.IRepositories.AdministrativeRequests;

namespace DAL.Workflow.Repositories.AdministrativeRequests
{
    public class ReplacementEmployeeRepo : IReplacementEmployeeRepo
    {
        private readonly WorkflowContext _context;

        public ReplacementEmployeeRepo(WorkflowContext context)
        {
            _context = context;
        }
    }
}
