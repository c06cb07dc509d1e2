using DAL.Workflow.ApplicationContext;
using DAL.Workflow.IRepositories.BasicData;

namespace DAL.Workflow.Repositories.BasicData
{
    public class SocialCareTypeRepo : ISocialCareTypeRepo
    {
        private readonly WorkflowContext _context;

        public SocialCareTypeRepo(WorkflowContext context)
        {
            _context = context;
        }
    }
}
