/*
 * Repository for client vacation request signatures; it only keeps the WorkflowContext it is
 * constructed with and defines no queries of its own.
 */
using DAL.Workflow.ApplicationContext;
using DAL.Workflow.IRepositories.ClientRequests;

namespace DAL.Workflow.Repositories.ClientRequests
{
    public class ClientVacationsRequestSignatureRepo : IClientVacationsRequestSignatureRepo
    {
        private readonly WorkflowContext _context;

        public ClientVacationsRequestSignatureRepo(WorkflowContext context)
        {
            _context = context;
        }
    }
}
