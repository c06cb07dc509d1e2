/*
 * Implements the on-campus location repository contract for Academic_OnCampusLocation, keeping the
 * given WorkflowContext and declaring no methods.
 */
using DAL.Workflow.ApplicationContext;
using DAL.Workflow.Entities.Academic;
using DAL.Workflow.IRepositories.Academic;

namespace DAL.Workflow.Repositories.Academic
{
    public class AcademicOnCampusLocationRepo : IAcademicOnCampusLocationRepo<Academic_OnCampusLocation>
    {
        private readonly WorkflowContext _context;

        public AcademicOnCampusLocationRepo(WorkflowContext context)
        {
            _context = context;
        }
    }
}
