/*
 * Implements the NURole repository contract for Academic_NURole, holding the given WorkflowContext
 * and declaring no methods.
 */
using DAL.Workflow.ApplicationContext;
using DAL.Workflow.Entities.Academic;
using DAL.Workflow.IRepositories.Academic;

namespace DAL.Workflow.Repositories.Academic
{
    public class AcademicNURoleRepo : IAcademicNURoleRepo<Academic_NURole>
    {
        private readonly WorkflowContext _context;

        public AcademicNURoleRepo(WorkflowContext context)
        {
            _context = context;
        }
    }
}
