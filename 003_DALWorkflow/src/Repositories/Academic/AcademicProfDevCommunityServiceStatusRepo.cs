/*
 * Implements the professional-development community service status contract for
 * Academic_ProfDevCommunityServiceStatus, keeping the given WorkflowContext and declaring no
 * methods.
 */
using DAL.Workflow.ApplicationContext;
using DAL.Workflow.Entities.Academic;
using DAL.Workflow.IRepositories.Academic;

namespace DAL.Workflow.Repositories.Academic
{
    public class AcademicProfDevCommunityServiceStatusRepo : IAcademicProfDevCommunityServiceStatusRepo<Academic_ProfDevCommunityServiceStatus>
    {
        private readonly WorkflowContext _context;

        public AcademicProfDevCommunityServiceStatusRepo(WorkflowContext context)
        {
            _context = context;
        }
    }
}
