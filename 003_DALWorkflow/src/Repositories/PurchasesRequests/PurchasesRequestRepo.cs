using DAL.Workflow.ApplicationContext;
using DAL.Workflow.IRepositories.PurchasesRequests;

namespace DAL.Workflow.Repositories.PurchasesRequests
{
    public class PurchasesRequestRepo : IPurchasesRequestRepo
    {
        private readonly WorkflowContext _context;

        public PurchasesRequestRepo(WorkflowContext context)
        {
            _context = context;
        }
    }
}
