/*
 * Keeps the WorkflowContext for the back-to-work request repository interface and adds no members
 * of its own.
 */
using DAL.Workflow.ApplicationContext;
using DAL.Workflow.IRepositories.AdministrativeRequests;

namespace DAL.Workflow.Repositories.AdministrativeRequests
{
    public class BackToWorkRequestRepo : IBackToWorkRequestRepo
    {
        private readonly WorkflowContext _context;

        public BackToWorkRequestRepo(WorkflowContext context)
        {
            _context = context;
        }
    }
}
