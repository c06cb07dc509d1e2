/*
 * Only stores the WorkflowContext handed to its constructor; no member here reads or writes data
 * through it.
 */
using DAL.Workflow.ApplicationContext;
using DAL.Workflow.IRepositories.FinancialRequests;

namespace DAL.Workflow.Repositories.FinancialRequests
{
    public class AirTicketOfferRepo : IAirTicketOfferRepo
    {
        private readonly WorkflowContext _context;

        public AirTicketOfferRepo(WorkflowContext context)
        {
            _context = context;
        }
    }
}
