/*
 * Implements the committee category repository contract for Academic_CommitteeCategory; it stores
 * the WorkflowContext passed in and declares no methods.
 */
using DAL.Workflow.ApplicationContext;
using DAL.Workflow.Entities.Academic;
using DAL.Workflow.IRepositories.Academic;

namespace DAL.Workflow.Repositories.Academic
{
    public class AcademicCommitteeCategoryRepo : IAcademicCommitteeCategoryRepo<Academic_CommitteeCategory>
    {
        private readonly WorkflowContext _context;

        public AcademicCommitteeCategoryRepo(WorkflowContext context)
        {
            _context = context;
        }
    }
}
