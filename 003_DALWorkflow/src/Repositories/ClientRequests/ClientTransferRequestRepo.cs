/*
 * Repository for client transfer requests; it holds the WorkflowContext passed to its constructor
 * and adds no queries of its own.
 */
using DAL.Workflow.ApplicationContext;
using DAL.Workflow.IRepositories.ClientRequests;

namespace DAL.Workflow.Repositories.ClientRequests
{
    public class ClientTransferRequestRepo : IClientTransferRequestRepo
    {
        private readonly WorkflowContext _context;

        public ClientTransferRequestRepo(WorkflowContext context)
        {
            _context = context;
        }
    }
}
