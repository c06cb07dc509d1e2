/*
 * Keeps the WorkflowContext for the residence request repository interface and adds no members of
 * its own.
 */
using DAL.Workflow.ApplicationContext;
using DAL.Workflow.IRepositories.AdministrativeRequests;

namespace DAL.Workflow.Repositories.AdministrativeRequests
{
    public class ResidenceRequestRepo : IResidenceRequestRepo
    {
        private readonly WorkflowContext _context;

        public ResidenceRequestRepo(WorkflowContext context)
        {
            _context = context;
        }
    }
}
