using DAL.Workflow.ApplicationContext;
using DAL.Workflow.IRepositories.FinancialRequests;

namespace DAL.Workflow.Repositories.FinancialRequests
{
    public class AirTicketRequestSignatureRepo : IAirTicketRequestSignatureRepo
    {
        private readonly WorkflowContext _context;

        public AirTicketRequestSignatureRepo(WorkflowContext context)
        {
            _context = context;
        }
    }
}
