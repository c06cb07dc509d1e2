/*
 * Keeps the WorkflowContext for the change-section-department request repository interface and
 * adds no members of its own.
 */
using DAL.Workflow.ApplicationContext;
using DAL.Workflow.IRepositories.AdministrativeRequests;

namespace DAL.Workflow.Repositories.AdministrativeRequests
{
    public class ChangeSectionDepartRequestRepo : IChangeSectionDepartRequestRepo
    {
        private readonly WorkflowContext _context;

        public ChangeSectionDepartRequestRepo(WorkflowContext context)
        {
            _context = context;
        }
    }
}
