using DAL.Workflow.ApplicationContext;
using DAL.Workflow.IRepositories.AdministrativeRequests;

namespace DAL.Workflow.Repositories.AdministrativeRequests
{
    public class SocialCareRequestRepo : ISocialCareRequestRepo
    {
        private readonly WorkflowContext _context;

        public SocialCareRequestRepo(WorkflowContext context)
        {
            _context = context;
        }
    }
}
