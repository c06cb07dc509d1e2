using DAL.Workflow.ApplicationContext;
using DAL.Workflow.IRepositories.BasicData;

namespace DAL.Workflow.Repositories.BasicData
{
    public class ProjectContractRepo : IProjectContractRepo
    {
        private readonly WorkflowContext _context;

        public ProjectContractRepo(WorkflowContext context)
        {
            _context = context;
        }
    }
}
