/*
 * Implements the committee role repository contract for Academic_CommitteeRole, holding the given
 * WorkflowContext and declaring no methods.
 */
using DAL.Workflow.ApplicationContext;
using DAL.Workflow.Entities.Academic;
using DAL.Workflow.IRepositories.Academic;

namespace DAL.Workflow.Repositories.Academic
{
    public class AcademicCommitteeRoleRepo : IAcademicCommitteeRoleRepo<Academic_CommitteeRole>
    {
        private readonly WorkflowContext _context;

        public AcademicCommitteeRoleRepo(WorkflowContext context)
        {
            _context = context;
        }
    }
}
