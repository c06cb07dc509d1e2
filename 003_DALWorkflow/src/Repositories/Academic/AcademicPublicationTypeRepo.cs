/*
 * Implements the publication type repository contract for Academic_PublicationType, keeping the
 * given WorkflowContext and declaring no methods.
 */
using DAL.Workflow.ApplicationContext;
using DAL.Workflow.Entities.Academic;
using DAL.Workflow.IRepositories.Academic;

namespace DAL.Workflow.Repositories.Academic
{
    public class AcademicPublicationTypeRepo : IAcademicPublicationTypeRepo<Academic_PublicationType>
    {
        private readonly WorkflowContext _context;

        public AcademicPublicationTypeRepo(WorkflowContext context)
        {
            _context = context;
        }
    }
}
