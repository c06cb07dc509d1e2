/*
 * Repository for client task force requests; it holds the WorkflowContext passed to its
 * constructor and adds no queries of its own.
 */
using DAL.Workflow.ApplicationContext;
using DAL.Workflow.IRepositories.ClientRequests;

namespace DAL.Workflow.Repositories.ClientRequests
{
    public class ClientTaskForceRequestRepo : IClientTaskForceRequestRepo
    {
        private readonly WorkflowContext _context;

        public ClientTaskForceRequestRepo(WorkflowContext context)
        {
            _context = context;
        }
    }
}
