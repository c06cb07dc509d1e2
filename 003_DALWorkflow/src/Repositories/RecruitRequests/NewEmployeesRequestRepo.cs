using DAL.Workflow.ApplicationContext;
using DAL.Workflow.IRepositories.RecruitRequests;

namespace DAL.Workflow.Repositories.RecruitRequests
{
    public class NewEmployeesRequestRepo : INewEmployeesRequestRepo
    {
        private readonly WorkflowContext _context;

        public NewEmployeesRequestRepo(WorkflowContext context)
        {
            _context = context;
        }
    }
}
