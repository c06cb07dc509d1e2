/*
 * Keeps the WorkflowContext for the position tasks repository interface and adds no members of its
 * own.
 */
using DAL.Workflow.ApplicationContext;
using DAL.Workflow.IRepositories.AdministrativeRequests;

namespace DAL.Workflow.Repositories.AdministrativeRequests
{
    public class PositionTasksRepo : IPositionTasksRepo
    {
        private readonly WorkflowContext _context;

        public PositionTasksRepo(WorkflowContext context)
        {
            _context = context;
        }
    }
}
