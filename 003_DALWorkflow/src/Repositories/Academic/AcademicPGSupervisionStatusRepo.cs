/*
 * Implements the PG supervision status repository contract for Academic_PgsupervisionStatus,
 * keeping the given WorkflowContext and declaring no methods.
 */
using DAL.Workflow.ApplicationContext;
using DAL.Workflow.Entities.Academic;
using DAL.Workflow.IRepositories.Academic;

namespace DAL.Workflow.Repositories.Academic
{
    public class AcademicPGSupervisionStatusRepo : IAcademicPGSupervisionStatusRepo<Academic_PgsupervisionStatus>
    {
        private readonly WorkflowContext _context;

        public AcademicPGSupervisionStatusRepo(WorkflowContext context)
        {
            _context = context;
        }
    }
}
