/*
 * Implements the committee level repository contract for Academic_CommitteeLevel, holding the
 * given WorkflowContext and declaring no methods.
 */
using DAL.Workflow.ApplicationContext;
using DAL.Workflow.Entities.Academic;
using DAL.Workflow.IRepositories.Academic;

namespace DAL.Workflow.Repositories.Academic
{
    public class AcademicCommitteeLevelRepo : IAcademicCommitteeLevelRepo<Academic_CommitteeLevel>
    {
        private readonly WorkflowContext _context;

        public AcademicCommitteeLevelRepo(WorkflowContext context)
        {
            _context = context;
        }
    }
}
