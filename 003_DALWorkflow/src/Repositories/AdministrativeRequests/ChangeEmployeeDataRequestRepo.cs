/*
 * Keeps the WorkflowContext for the change-employee-data request repository interface and adds no
 * members of its own.
 */
using DAL.Workflow.ApplicationContext;
using DAL.Workflow.IRepositories.AdministrativeRequests;

namespace DAL.Workflow.Repositories.AdministrativeRequests
{
    public class ChangeEmployeeDataRequestRepo : IChangeEmployeeDataRequestRepo
    {
        private readonly WorkflowContext _context;

        public ChangeEmployeeDataRequestRepo(WorkflowContext context)
        {
            _context = context;
        }
    }
}
