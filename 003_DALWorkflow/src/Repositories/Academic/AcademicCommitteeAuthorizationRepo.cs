/*
 * Implements the committee authorization repository contract for Academic_CommitteeAuthorization,
 * keeping the WorkflowContext it receives and adding no methods.
 */
using DAL.Workflow.ApplicationContext;
using DAL.Workflow.Entities.Academic;
using DAL.Workflow.IRepositories.Academic;

namespace DAL.Workflow.Repositories.Academic
{
    public class AcademicCommitteeAuthorizationRepo : IAcademicCommitteeAuthorizationRepo<Academic_CommitteeAuthorization>
    {
        private readonly WorkflowContext _context;

        public AcademicCommitteeAuthorizationRepo(WorkflowContext context)
        {
            _context = context;
        }
    }
}
