/*
 * Implements the publication status repository contract for Academic_PublicationStatus, keeping
 * the given WorkflowContext and declaring no methods.
 */
using DAL.Workflow.ApplicationContext;
using DAL.Workflow.Entities.Academic;
using DAL.Workflow.IRepositories.Academic;

namespace DAL.Workflow.Repositories.Academic
{
    public class AcademicPublicationStatusRepo : IAcademicPublicationStatusRepo<Academic_PublicationStatus>
    {
        private readonly WorkflowContext _context;

        public AcademicPublicationStatusRepo(WorkflowContext context)
        {
            _context = context;
        }
    }
}
