/*
 * Implements the outcome type repository contract for Academic_OutComeType, holding the given
 * WorkflowContext and declaring no methods.
 */
using DAL.Workflow.ApplicationContext;
using DAL.Workflow.Entities.Academic;
using DAL.Workflow.IRepositories.Academic;

namespace DAL.Workflow.Repositories.Academic
{
    public class AcademicOutcomeTypeRepo : IAcademicOutcomeTypeRepo<Academic_OutComeType>
    {
        private readonly WorkflowContext _context;

        public AcademicOutcomeTypeRepo(WorkflowContext context)
        {
            _context = context;
        }
    }
}
