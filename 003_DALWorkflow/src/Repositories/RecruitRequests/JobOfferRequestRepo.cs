using DAL.Workflow.ApplicationContext;
using DAL.Workflow.Entities.RecruitRequests;
using DAL.Workflow.IRepositories.RecruitRequests;

namespace DAL.Workflow.Repositories.RecruitRequests
{
    public class JobOfferRequestRepo : IJobOfferRequestRepo<JobOfferRequest>
    {
        private readonly WorkflowContext _context;

        public JobOfferRequestRepo(WorkflowContext context)
        {
            _context = context;
        }
    }
}
