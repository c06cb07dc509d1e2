using DAL.Workflow.ApplicationContext;
using DAL.Workflow.IRepositories.AdministrativeRequests;

namespace DAL.Workflow.Repositories.AdministrativeRequests
{
    public class ConslidatedPurchasesRequestRepo : IConslidatedPurchasesRequestRepo
    {
        private readonly WorkflowContext _context;

        public ConslidatedPurchasesRequestRepo(WorkflowContext context)
        {
            _context = context;
        }
    }
}
