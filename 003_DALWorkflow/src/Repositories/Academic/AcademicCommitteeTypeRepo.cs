/*
 * Implements the committee type repository contract for Academic_CommitteeType, holding the given
 * WorkflowContext and declaring no methods.
 */
using DAL.Workflow.ApplicationContext;
using DAL.Workflow.Entities.Academic;
using DAL.Workflow.IRepositories.Academic;

namespace DAL.Workflow.Repositories.Academic
{
    public class AcademicCommitteeTypeRepo : IAcademicCommitteeTypeRepo<Academic_CommitteeType>
    {
        private readonly WorkflowContext _context;

        public AcademicCommitteeTypeRepo(WorkflowContext context)
        {
            _context = context;
        }
    }
}
