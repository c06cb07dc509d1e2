/*
 * Implements the relevance type repository contract for Academic_RelevanceType, holding the given
 * WorkflowContext and declaring no methods.
 */
using DAL.Workflow.ApplicationContext;
using DAL.Workflow.Entities.Academic;
using DAL.Workflow.IRepositories.Academic;

namespace DAL.Workflow.Repositories.Academic
{
    public class AcademicRelevanceTypeRepo : IAcademicRelevanceTypeRepo<Academic_RelevanceType>
    {
        private readonly WorkflowContext _context;

        public AcademicRelevanceTypeRepo(WorkflowContext context)
        {
            _context = context;
        }
    }
}
