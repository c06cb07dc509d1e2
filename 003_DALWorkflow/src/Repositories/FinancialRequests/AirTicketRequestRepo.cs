/*
 * Keeps the WorkflowContext given at construction; no member here runs a query or changes data
 * through it.
 */
using DAL.Workflow.ApplicationContext;
using DAL.Workflow.IRepositories.FinancialRequests;

namespace DAL.Workflow.Repositories.FinancialRequests
{
    public class AirTicketRequestRepo : IAirTicketRequestRepo
    {
        private readonly WorkflowContext _context;

        public AirTicketRequestRepo(WorkflowContext context)
        {
            _context = context;
        }
    }
}
