using DAL.Workflow.ApplicationContext;
using DAL.Workflow.IRepositories.RecruitRequests;

namespace DAL.Workflow.Repositories.RecruitRequests
{
    public class AssignmentRequestRepo : IAssignmentRequestRepo
    {
        private readonly WorkflowContext _context;

        public AssignmentRequestRepo(WorkflowContext context)
        {
            _context = context;
        }
    }
}
