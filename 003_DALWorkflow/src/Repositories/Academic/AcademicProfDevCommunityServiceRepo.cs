/*
 * Implements the professional-development community service repository contract, storing the given
 * WorkflowContext and adding no methods.
 */
using DAL.Workflow.ApplicationContext;
using DAL.Workflow.IRepositories.Academic;

namespace DAL.Workflow.Repositories.Academic
{
    public class AcademicProfDevCommunityServiceRepo : IAcademicProfDevCommunityServiceRepo
    {
        private readonly WorkflowContext _context;

        public AcademicProfDevCommunityServiceRepo(WorkflowContext context)
        {
            _context = context;
        }
    }
}
