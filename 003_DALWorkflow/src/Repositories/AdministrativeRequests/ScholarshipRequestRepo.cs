/*
 * Implements IScholarshipRequestRepo by keeping the WorkflowContext it is given in a read-only
 * field; the class defines no members beyond its constructor.
 */
using DAL.Workflow.ApplicationContext;
using DAL.Workflow.IRepositories.AdministrativeRequests;

namespace DAL.Workflow.Repositories.AdministrativeRequests
{
    public class ScholarshipRequestRepo : IScholarshipRequestRepo
    {
        private readonly WorkflowContext _context;

        public ScholarshipRequestRepo(WorkflowContext context)
        {
            _context = context;
        }
    }
}
