using DAL.Workflow.ApplicationContext;
using DAL.Workflow.IRepositories.RecruitRequests;

namespace DAL.Workflow.Repositories.RecruitRequests
{
    public class RehireEmployeeRequestRepo : IRehireEmployeeRequestRepo
    {
        private readonly WorkflowContext _context;

        public RehireEmployeeRequestRepo(WorkflowContext context)
        {
            _context = context;
        }
    }
}
