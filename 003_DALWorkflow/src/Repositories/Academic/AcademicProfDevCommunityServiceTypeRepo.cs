/*
 * Implements the professional-development community service type contract for
 * Academic_ProfDevCommunityServiceType, keeping the given WorkflowContext and declaring no
 * methods.
 */
using DAL.Workflow.ApplicationContext;
using DAL.Workflow.Entities.Academic;
using DAL.Workflow.IRepositories.Academic;

namespace DAL.Workflow.Repositories.Academic
{
    public class AcademicProfDevCommunityServiceTypeRepo : IAcademicProfDevCommunityServiceTypeRepo<Academic_ProfDevCommunityServiceType>
    {
        private readonly WorkflowContext _context;

        public AcademicProfDevCommunityServiceTypeRepo(WorkflowContext context)
        {
            _context = context;
        }
    }
}
