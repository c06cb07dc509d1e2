using DAL.Workflow.ApplicationContext;
using DAL.Workflow.IRepositories.RecruitRequests;

namespace DAL.Workflow.Repositories.RecruitRequests
{
    public class HireCandidateRequestRepo : IHireCandidateRequestRepo
    {
        private readonly WorkflowContext _context;

        public HireCandidateRequestRepo(WorkflowContext context)
        {
            _context = context;
        }
    }
}
