/*
 * Keeps the WorkflowContext for the scientific activity repository interface and adds no members
 * of its own.
 */
using DAL.Workflow.ApplicationContext;
using DAL.Workflow.IRepositories.Academic;

namespace DAL.Workflow.Repositories.Academic
{
    public class AcademicScientificActivityRepo : IAcademicScientificActivityRepo
    {
        private readonly WorkflowContext _context;

        public AcademicScientificActivityRepo(WorkflowContext context)
        {
            _context = context;
        }
    }
}
