/*
 * Implements the expansion item repository contract for Academic_ExpansionItem, holding the given
 * WorkflowContext and declaring no methods.
 */
using DAL.Workflow.ApplicationContext;
using DAL.Workflow.Entities.Academic;
using DAL.Workflow.IRepositories.Academic;

namespace DAL.Workflow.Repositories.Academic
{
    public class AcademicExpansionItemRepo : IAcademicExpansionItemRepo<Academic_ExpansionItem>
    {
        private readonly WorkflowContext _context;

        public AcademicExpansionItemRepo(WorkflowContext context)
        {
            _context = context;
        }
    }
}
