using DAL.Workflow.ApplicationContext;
using DAL.Workflow.IRepositories.InventoryRequests;

namespace DAL.Workflow.Repositories.InventoryRequests
{
    public class StoreTransactionRequestRepo : IStoreTransactionRequestRepo
    {
        private readonly WorkflowContext _context;

        public StoreTransactionRequestRepo(WorkflowContext context)
        {
            _context = context;
        }
    }
}
