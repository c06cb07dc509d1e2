using DAL.Workflow.ApplicationContext;
using DAL.Workflow.IRepositories.BasicData;

namespace DAL.Workflow.Repositories.BasicData
{
    public class ContractRepo : IContractRepo
    {
        private readonly WorkflowContext _context;

        public ContractRepo(WorkflowContext context)
        {
            _context = context;
        }
    }
}
