using DAL.Workflow.ApplicationContext;
using DAL.Workflow.IRepositories.RecruitRequests;

namespace DAL.Workflow.Repositories.RecruitRequests
{
    public class NewJobRequestRepo : INewJobRequestRepo
    {
        private readonly WorkflowContext _context;

        public NewJobRequestRepo(WorkflowContext context)
        {
            _context = context;
        }
    }
}
