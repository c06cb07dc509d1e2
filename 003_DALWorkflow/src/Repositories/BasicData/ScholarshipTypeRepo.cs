/*
 * Implements the generic scholarship type interface closed over ScholarshipType and keeps the
 * injected context, but defines no operations.
 */
using DAL.Workflow.ApplicationContext;
using DAL.Workflow.Entities.BasicData;
using DAL.Workflow.IRepositories.BasicData;

namespace DAL.Workflow.Repositories.BasicData
{
    public class ScholarshipTypeRepo : IScholarshipTypeRepo<ScholarshipType>
    {
        private readonly WorkflowContext _context;

        public ScholarshipTypeRepo(WorkflowContext context)
        {
            _context = context;
        }
    }
}
