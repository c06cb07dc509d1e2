/*
 * Keeps the WorkflowContext for the general request repository interface and adds no members of
 * its own.
 */
using DAL.Workflow.ApplicationContext;
using DAL.Workflow.IRepositories.AdministrativeRequests;

namespace DAL.Workflow.Repositories.AdministrativeRequests
{
    public class GeneralRequestRepo : IGeneralRequestRepo
    {
        private readonly WorkflowContext _context;

        public GeneralRequestRepo(WorkflowContext context)
        {
            _context = context;
        }
    }
}
