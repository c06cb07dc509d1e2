using DAL.Workflow.ApplicationContext;
using DAL.Workflow.IRepositories.AdministrativeRequests;

namespace DAL.Workflow.Repositories.AdministrativeRequests
{
    public class TransferRequestFromDepartmentRepo : ITransferRequestFromDepartmentRepo
    {
        private readonly WorkflowContext _context;

        public TransferRequestFromDepartmentRepo(WorkflowContext context)
        {
            _context = context;
        }
    }
}
