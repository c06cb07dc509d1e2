/*
 * Implements the partner repository contract for Academic_Partener, holding the given
 * WorkflowContext and declaring no methods.
 */
using DAL.Workflow.ApplicationContext;
using DAL.Workflow.Entities.Academic;
using DAL.Workflow.IRepositories.Academic;

namespace DAL.Workflow.Repositories.Academic
{
    public class AcademicPartnerRepo : IAcademicPartnerRepo<Academic_Partener>
    {
        private readonly WorkflowContext _context;

        public AcademicPartnerRepo(WorkflowContext context)
        {
            _context = context;
        }
    }
}
