/*
 * Implements the institute repository contract for Academic_Institute, holding the given
 * WorkflowContext and declaring no methods.
 */
using DAL.Workflow.ApplicationContext;
using DAL.Workflow.Entities.Academic;
using DAL.Workflow.IRepositories.Academic;

namespace DAL.Workflow.Repositories.Academic
{
    public class AcademicInstituteRepo : IAcademicInstituteRepo<Academic_Institute>
    {
        private readonly WorkflowContext _context;

        public AcademicInstituteRepo(WorkflowContext context)
        {
            _context = context;
        }
    }
}
