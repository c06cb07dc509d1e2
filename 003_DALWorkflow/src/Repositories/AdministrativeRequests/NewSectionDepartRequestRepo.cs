/*
 * Keeps the WorkflowContext for the new-section-department request repository interface and adds
 * no members of its own.
 */
using DAL.Workflow.ApplicationContext;
using DAL.Workflow.IRepositories.AdministrativeRequests;

namespace DAL.Workflow.Repositories.AdministrativeRequests
{
    public class NewSectionDepartRequestRepo : INewSectionDepartRequestRepo
    {
        private readonly WorkflowContext _context;

        public NewSectionDepartRequestRepo(WorkflowContext context)
        {
            _context = context;
        }
    }
}
