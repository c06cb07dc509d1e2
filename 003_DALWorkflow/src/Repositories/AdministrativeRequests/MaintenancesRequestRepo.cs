/*
 * Keeps the WorkflowContext for the maintenance request repository interface and adds no members
 * of its own.
 */
using DAL.Workflow.ApplicationContext;
using DAL.Workflow.IRepositories.AdministrativeRequests;

namespace DAL.Workflow.Repositories.AdministrativeRequests
{
    public class MaintenancesRequestRepo : IMaintenancesRequestRepo
    {
        private readonly WorkflowContext _context;

        public MaintenancesRequestRepo(WorkflowContext context)
        {
            _context = context;
        }
    }
}
