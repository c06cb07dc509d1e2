/*
 * Repository for client promotion request signatures; it only keeps the WorkflowContext it is
 * constructed with and defines no queries of its own.
 */
using DAL.Workflow.ApplicationContext;
using DAL.Workflow.IRepositories.ClientRequests;

namespace DAL.Workflow.Repositories.ClientRequests
{
    public class ClientPromotionsRequestSignatureRepo : IClientPromotionsRequestSignatureRepo
    {
        private readonly WorkflowContext _context;

        public ClientPromotionsRequestSignatureRepo(WorkflowContext context)
        {
            _context = context;
        }
    }
}
