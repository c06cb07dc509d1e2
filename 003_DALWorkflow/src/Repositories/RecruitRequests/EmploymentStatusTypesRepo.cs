/*
 * Holds an injected WorkflowContext for employment status types and has no members of its own
 * beyond the constructor.
 */
using DAL.Workflow.ApplicationContext;
using DAL.Workflow.IRepositories.RecruitRequests;

namespace DAL.Workflow.Repositories.RecruitRequests
{
    public class EmploymentStatusTypesRepo : IEmploymentStatusTypesRepo
    {
        private readonly WorkflowContext _context;

        public EmploymentStatusTypesRepo(WorkflowContext context)
        {
            _context = context;
        }
    }
}
